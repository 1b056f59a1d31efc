using UnityEngine;

/// <summary>
/// Descends at 0.04 units per second once Roteiro's estagio reaches 2.
/// </summary>
public class Boss : MonoBehaviour
{

    public GameObject camera;

    // Update is called once per frame
    void Update() {
        if(camera.GetComponent<Roteiro>().estagio >= 2)
        {
            transform.Translate(Vector3.down * 0.04f * Time.deltaTime);
        }
    }
}
