/*
 * Abrir slides the object left in eight growing steps half a second apart; Fechar stops that and
 * snaps x back to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gate : MonoBehaviour
{
    public IEnumerator Abrir()
    {
        Debug.Log("Abriu");
        // Offsets run 0 to 0.7, totaling 2.8 units left.
        for(float i = 0; i < 8; i++)
        {
            transform.position = new Vector2(transform.position.x - i*0.1f, transform.position.y);
            yield return Wait();
        }
        
    }
    public void Fechar()
    {
            StopAllCoroutines();
            transform.position = new Vector2(0, transform.position.y);
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
    }



}
