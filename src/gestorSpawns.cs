/*
 * Starts two coroutines at Start with the same 300-second delay, so both swaps happen together:
 * each destroys one object and activates its partner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gestorSpawns : MonoBehaviour
{
   
     public GameObject setamuestra1;
    public GameObject setaborra1;
    public GameObject ojomuestra1;
    public GameObject ojoborra1;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Cambia(setaborra1,setamuestra1,300 ));
        StartCoroutine(Cambia(ojoborra1,ojomuestra1,300 ));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private IEnumerator Cambia(GameObject borra, GameObject muestra, float segundos)
        {
            yield return new WaitForSeconds(segundos);
    
            Destroy (borra);
            muestra.SetActive(true);

            
        }
}
