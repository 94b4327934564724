/*
 * Mirrors the right-hand gun for the left Touch controller's index trigger: each press plays the
 * shot clip, and if a bullet prefab was loaded from Resources by name at Start, it spawns that
 * bullet at the muzzle transform and casts a ray along the muzzle's forward axis. When the ray
 * first strikes something tagged enemigo, an impact effect is placed at the hit point and removed
 * four seconds later, and the enemy itself is destroyed after a tenth of a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class disparaLeft : MonoBehaviour
{
    private AudioSource disparosound;
    public  string balaString;
    public Transform balaPosicion;
    public  AudioClip disparo;
     public  GameObject impactoArma;
    private GameObject bala;

    // Start is called before the first frame update
    void Start()
    {
        disparosound= GetComponent<AudioSource>();
        if (balaString != null )
        {
            bala = Resources.Load(balaString) as GameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetDown is true only on the frame the trigger goes down, so holding it fires once per
        // press.
        if(OVRInput.GetDown(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.LTouch))
        {
            comienzaDisparo();
            AudioSource.PlayClipAtPoint(disparo,transform.position, 1.0f);
             
        }
        
    }

     void comienzaDisparo()
    {
         if (bala != null)
        {
            
            Instantiate(bala, balaPosicion.position, balaPosicion.rotation);
            shoot ();
        }
    }

void shoot()
    {
        Vector3 start = balaPosicion.position;
        Vector3 direction = balaPosicion.rotation * Vector3.forward;
        Ray ray = new Ray(start, direction);
        RaycastHit hitInfo;

        // Kills come from this unlimited-range ray rather than the bullet, so an enemy behind the
        // barrel is hit on press.
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity))

        {
               GameObject enemigo = hitInfo.collider.gameObject;
           if(enemigo.tag == "enemigo") 
            {
               GameObject tmpImpacto;
                tmpImpacto = Instantiate(impactoArma, hitInfo.point, Quaternion.identity);
            StartCoroutine(Desaparece(4f, tmpImpacto));
            StartCoroutine(Desaparece(0.1f, enemigo));
            }

        }
    }

    /// <summary>
    /// Each call runs as its own coroutine on this component, so the effect and the enemy get
    /// independent timers.
    /// </summary>
    private IEnumerator Desaparece(float segundos, GameObject gob){
        yield return new WaitForSeconds(segundos);
        Destroy(gob);
    }

   
}
