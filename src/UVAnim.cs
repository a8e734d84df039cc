/*
 * Scrolls the texture offset of "_Layer1Tex" over time in Direction, scaled by speed.
 */
using UnityEngine;

public class UVAnim : MonoBehaviour
{

    private Renderer rd;
    private Vector2 dir;
    public Vector2 Direction;
    public float speed;

    void Awake()
    {
        rd = GetComponent<Renderer>();
    }


    void Update()
    {
        // dir keeps the running offset, so each frame adds a delta-time step to it.
        rd.material.SetTextureOffset("_Layer1Tex", dir += new Vector2(Time.deltaTime * speed * Direction.x, Time.deltaTime * speed * Direction.y));

    }
}
