using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bullet is cosmetic: it flies forward 40 units per second and removes itself after 2 seconds.
/// </summary>
public class bala : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(borraBala(2));
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(Vector3.forward * Time.deltaTime*40f);
    }

    IEnumerator borraBala(int segundos)
    {
        yield return new WaitForSeconds(segundos);
        Destroy( this.gameObject );
    }
}
