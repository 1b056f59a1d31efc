using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// audioSource2 carries the voice lines that drive the stages; audioSource1 plays the intro and the
/// delayed clip.
/// </summary>
public class Roteiro : MonoBehaviour
{
    public GameObject[] endGame;
    public GameObject key1;
    public GameObject key2;//nova chave
    public GameObject[] trueFake;
    public GameObject[] fakeKeys;
    public GameObject bola;
    public int estagio;
    public GameObject chave1;
    public AudioClip[] audios; //0-introdução, 1-conferencia, 2-Chave dispoivel, 3-engando usando ESC, 4-Segunda chave, 5-quase, 6-sobrou, 7-então, 8-achou certo que não possue mais o esc, 9-proibida a passagem, 10-curiosidade, 11-há uma forma de passar, 12-observação, 13-vai me proteger, 14-checagem, 15-onde perdi o esc, 16-frustrados, 17-charlatão, 18-conclui, 19-presença, 20-não passa nada
    public AudioSource audioSource1;
    public AudioSource audioSource2;
    private GameObject player;
    private int keyNumber; //deixar guardado último indice de fake key

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        audioSource1.clip = audios[0];
        audioSource1.Play();
    }

    /// <summary>
    /// Called every physics step while audioSource2 is silent, so each branch starts the next clip
    /// or retries next step.
    /// </summary>
    public void scriptFases()
    {
        // Until the player has tried all four directions, nothing plays and this is rechecked each
        // step.
        if(estagio == 0 && ClipName() == audios[1].name && player.GetComponent<PlayerController>().alreadyMove == true)
        {
            PlayAudio(2);
            key1.SetActive(true);
        }

        if(estagio == 1)
        {
            // Stages 0 and 1 branch on the last clip's name, so the clips need distinct names.
            if(ClipName() == audios[2].name)
            {
                PlayAudio(3);
            }

            if(ClipName() == audios[3].name)
            {
                PlayAudio(4);
                trueFake[0].gameObject.SetActive(true);
                trueFake[1].gameObject.SetActive(true);
            }

        }

        if(estagio == 2)
        {
            PlayAudio(9);
            audioSource1.clip = audios[21];
            audioSource1.PlayDelayed(11);
        }
        if(estagio == 3)
        {
            PlayAudio(10);
        }    
        if(estagio == 4)
        {
            PlayAudio(11);
        }
        if(estagio == 5)
        {
            PlayAudio(12);
        }
        if(estagio == 6)
        {
            PlayAudio(13);
        }
        if(estagio == 7)
        {
            PlayAudio(14); 
        }
        if(estagio == 8)
        {
            PlayAudio(15);
        }
        if(estagio == 9)
        {
            PlayAudio(16);
        }
        if(estagio == 10)
        {
            PlayAudio(17);
        }
        if(estagio == 11)
        {
            PlayAudio(18); 
        }
        if(estagio == 12)
        {
            PlayAudio(19);
        }
        if(estagio == 13)
        {
            PlayAudio(20); 
        }
        if(estagio == 14)
        {
            // Reached once, because estagio passes 14 on the same step.
            endGame[0].SetActive(true);
            endGame[1].SetActive(true);
            endGame[2].SetActive(true);
        }
    }

    public void PlayAudio(int n)
    {
        audioSource2.clip = audios[n];
        audioSource2.Play();

    }

    public bool IsPlaying()
    {
        return audioSource2.isPlaying;
    }

    public string ClipName()
    {
        return audioSource2.clip.name;
    }

    public void AumentaEstagio()
    {
        estagio++;
    }
    /// <summary>
    /// Any n other than 1 or 2 does nothing.
    /// </summary>
    public void SpawnKey(int n)
    {
        if(n == 1)
        {
            key1.gameObject.SetActive(true);
        }
        if(n == 2)
        {
            key2.gameObject.SetActive(true);
        }
    }

    public void SpawnFakeKey()
    {
        //aqui chama a função que adiciona o fake key
        if(keyNumber < 36)
        {   
            fakeKeys[keyNumber].gameObject.SetActive(true);
            fakeKeys[keyNumber+1].gameObject.SetActive(true);
            keyNumber += 2;
        }
    }

    public void ReiniciarJogo()
    {
        // Reloads the scene with build index 0.
        SceneManager.LoadSceneAsync(0);
    }

}
