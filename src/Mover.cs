/*
 * Moves the object left at moveSpeed units per second and snaps it back to startPosX once it
 * passes endPosX; with the defaults one pass takes four seconds.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
    public float moveSpeed = 10f;
    public float endPosX = -30f;   
    public float startPosX = 10f;

    private void Start()
    {
    }

    private void Update()
    {
        base.transform.position += new Vector3(-this.moveSpeed * Time.deltaTime, 0f, 0f);
        if (base.transform.position.x < this.endPosX)
        {
            Vector3 position = base.transform.position;
            position.x = this.startPosX;
            base.transform.position = position;
        }
    }
}
