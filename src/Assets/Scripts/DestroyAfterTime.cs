using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    public int timer = 10;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Destruction", timer);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Destruction()
    {
        Destroy(gameObject);
    }
}
