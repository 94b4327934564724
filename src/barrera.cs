using UnityEngine;

public class barrera : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
    /// <summary>
    /// Any collider tagged enemigo that enters this trigger is destroyed; other tags only log.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("dentro");
        if(other.tag == "enemigo"){
            Destroy( other.gameObject );
        }
    }

}
