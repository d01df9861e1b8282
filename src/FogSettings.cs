using UnityEngine;


public class FogSettings : MonoBehaviour
{

    public float fogStart;
    public float fogend;

    // Use this for initialization
    void Start()
    {

        // Applied once at Start; later field changes are not picked up.
        RenderSettings.fogStartDistance = fogStart;
        RenderSettings.fogEndDistance = fogend;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
