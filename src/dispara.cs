/*
 * Fires the right-hand weapon when the right Touch controller's index trigger is pressed: it
 * always plays the shot clip at this object's position, and if the bullet prefab named by
 * balaString loaded at Start, it spawns that bullet at the muzzle transform and casts a ray along
 * the muzzle's forward axis. A ray hit on an object tagged enemigo spawns the impact effect at the
 * hit point, removed after four seconds, and destroys the enemy a tenth of a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class dispara : MonoBehaviour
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
            // The cast yields null when the name matches no GameObject resource, and
            // comienzaDisparo then skips both the bullet and the ray.
            bala = Resources.Load(balaString) as GameObject;
        }
    }

    void Update()
    {
        if(OVRInput.GetDown(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.RTouch))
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

        // The hit comes from this instant ray, not from the spawned bullet, so the enemy is hit the
        // same frame the trigger is pressed.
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

    private IEnumerator Desaparece(float segundos, GameObject gob){
        yield return new WaitForSeconds(segundos);
        Destroy(gob);
    }
  
}
