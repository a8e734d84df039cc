using UnityEngine;

public class DestorySelf : MonoBehaviour
{
    public float destoryTime = 2f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The object is removed destoryTime seconds after Destroy is scheduled.
        Destroy(gameObject, destoryTime);
    }
}
