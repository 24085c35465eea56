using UnityEngine;

public class CameraController : MonoBehaviour
{


    public GameObject target;
    public float smoothTime = 0.3F;
    public float zoomDistance = 5;
    public float lerpValue = 0;
    private float startZ;
    private PlayerControl PC;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 targetPosition = target.transform.position;
        Vector2 cameraPosition = transform.position;
        transform.position = Vector2.Lerp(cameraPosition, targetPosition, lerpValue * Time.deltaTime);
         
    }
}
