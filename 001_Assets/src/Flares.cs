/*
 * Keeps this object at a fixed world offset of (2, 2, 2) from target every frame.
 */
using UnityEngine;

public class Flares : MonoBehaviour
{
    public Transform target;
    private Vector3 offset;
    
    private void Start()
    {
        this.offset = new Vector3(2,2,2);
    }

    private void Update() 
    {
        transform.position = this.target.position + this.offset;
    }
}
