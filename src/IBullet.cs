/*
 * Properties and one method that bullet scripts share; Host finds bullets in the scene through
 * this interface and prints each one's Name.
 */
using UnityEngine;

public interface IBullet
{
    string Name { get; }
    float FireRate { get; set; }
    float Kickback { get; set; }
    float Power { get; set; }
    float Speed { get; set; }
    float SpeedBias { get; set; }
    Vector2 Direction { get; set; }
    string Shooter { get; set; }
    string Enemy { get; set; }

    float getInitialFireRate();
}
