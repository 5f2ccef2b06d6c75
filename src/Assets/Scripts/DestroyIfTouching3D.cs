/*
 * On a 3D trigger entry by an object tagged platformDistanceCheck, destroys that object's parent,
 * which takes the tagged child with it.
 */
using UnityEngine;

public class DestroyIfTouching3D : MonoBehaviour
{
    public GameObject check;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "platformDistanceCheck")
        {
            Destroy(other.gameObject.transform.parent.gameObject);
        }
    }
}
