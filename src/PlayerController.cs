using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public bool key;
    public bool move = true;
    public float runSpeed = 1.0f;

    private Rigidbody2D body;
    private float horizontal;
    private float vertical;
    private float moveLimiter = 0.7f;

    public GameObject cameraMain;

    public bool alreadyMove;
    private bool up, down, left, right;

    public int enganado;

    /// Start is called on the frame when a script is enabled just before any of the Update methods are called the first time.
    /// Like the Awake function, Start is called exactly once in the lifetime of the script.
    /// However, Awake is called when the script object is initialised, regardless of whether or not the script is enabled.
    /// Start may not be called on the same frame as Awake if the script is not enabled at initialisation time.
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        // The camera tagged MainCamera must carry a Roteiro, which every audio and stage call goes
        // through.
        cameraMain = GameObject.FindGameObjectWithTag("MainCamera");   
        cameraMain.GetComponent<Roteiro>().PlayAudio(1);
    }

    void Update()
    {
        // While frozen the axes keep their last values, and FixedUpdate zeroes the velocity
        // instead.
        if (move)
        {
            horizontal = Input.GetAxisRaw("Horizontal"); // -1 is left
            vertical = Input.GetAxisRaw("Vertical"); // -1 is down        
        }

        // Keeps checking until all four directions have been pressed at least once; Roteiro's
        // stage 0 waits for this.
        if(!alreadyMove)
        {
            IdentefyMove();
        }

    }

    void FixedUpdate()
    {
        if (horizontal != 0 && vertical != 0) // Check for diagonal movement
        {
            // limit movement speed diagonally, so you move at 70% speed
            horizontal *= moveLimiter;
            vertical *= moveLimiter;
        }

        body.velocity = new Vector2(horizontal * runSpeed, vertical * runSpeed);
        //if audio is not playing
        if(!cameraMain.GetComponent<Roteiro>().IsPlaying())
        {
            
            cameraMain.GetComponent<Roteiro>().scriptFases();
            //para fazer alguns estagios ocorrerem simultaneos com a ocorrencia de audios
            if(cameraMain.GetComponent<Roteiro>().estagio >= 2)
            {
            // This runs after scriptFases, so the current stage plays before the counter moves on.
            cameraMain.GetComponent<Roteiro>().AumentaEstagio();
            }
            
        }


        if(!move)
        {
            // Overrides the velocity set above, so input never moves a frozen player.
            body.velocity = new Vector2(0, 0);
        }
    }

    void OnCollisionEnter2D(Collision2D other) {
        Debug.Log(other.gameObject.tag);

        if(other.gameObject.tag == "Key")
        {
            key = true;
            // Parented and made kinematic so the key rides along without its own physics.
            other.gameObject.transform.parent = gameObject.transform;
            other.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;

        }


        if(other.gameObject.tag == "Gate" && key == true)
        {
            key = false;
            // Relies on the carried key being the player's child at index 1.
            Destroy(gameObject.GetComponent<Transform>().GetChild(1).gameObject);

            Gate gate = other.gameObject.GetComponent<Gate>();
            gate.StartCoroutine(gate.Abrir());
            cameraMain.GetComponent<Roteiro>().PlayAudio(3);

            cameraMain.GetComponent<Roteiro>().AumentaEstagio();
        }

        if(other.gameObject.tag == "FakeKey")
        {
            enganado++;
            Destroy(other.gameObject);
            // The 35th fake key clears the rest and reveals the real second key. Any other touch
            // adds two more fakes, with clip 5 for counts 1–9, clip 6 for 10–19 and clip 7 for
            // 20–34.
            if(enganado == 35)
            {
                GameObject[] fakeKeys = GameObject.FindGameObjectsWithTag("FakeKey");
                foreach(GameObject fakeKey in fakeKeys)
                {
                    Destroy(fakeKey.gameObject);
                }
                cameraMain.GetComponent<Roteiro>().SpawnKey(2);
                cameraMain.GetComponent<Roteiro>().PlayAudio(8);
            }
            else
            {
                cameraMain.GetComponent<Roteiro>().SpawnFakeKey();
                if(enganado < 10)
                {
                    cameraMain.GetComponent<Roteiro>().PlayAudio(5);
                }
                if(enganado>=10 && enganado<20)
                {
                    cameraMain.GetComponent<Roteiro>().PlayAudio(6);
                }
                if(enganado>=20)
                {
                    cameraMain.GetComponent<Roteiro>().PlayAudio(7);
                }
            }

        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if(other.gameObject.tag == "MudaFase0")
        {
            cameraMain.GetComponent<Transform>().position = new Vector3(0, 2, -10);
            GameObject[] gates = GameObject.FindGameObjectsWithTag("Gate");
            // Retagged so later Gate searches skip this one.
            gates[0].GetComponent<Gate>().Fechar();
            gates[0].gameObject.tag = "OldGate";
            // Removed so the transition fires only once.
            Destroy(other.gameObject);
        }

        if(other.gameObject.tag == "MudaFase3")
        {
            cameraMain.GetComponent<Transform>().position = new Vector3(0, 4.5f, -10);
            cameraMain.GetComponent<Camera>().orthographicSize = 1.4f; //não muda visto na unity, foi setado aqui
            GetComponent<Transform>().position = new Vector3(0, 4, 0);
            // Freezes the player at the final framing.
            move = false;
        }
    }


    void IdentefyMove()
    {
        // The flags stay set across frames, so the four keys can be pressed in any order at any
        // time.
        if(Input.GetKeyDown(KeyCode.W) == true||Input.GetKeyDown(KeyCode.UpArrow) == true)
        {
            up = true;
        }
        if(Input.GetKeyDown(KeyCode.S) == true||Input.GetKeyDown(KeyCode.DownArrow) == true)
        {
            down = true;
        }
        if(Input.GetKeyDown(KeyCode.A) == true||Input.GetKeyDown(KeyCode.LeftArrow) == true)
        {
            left = true;
        }
        if(Input.GetKeyDown(KeyCode.D) == true||Input.GetKeyDown(KeyCode.RightArrow) == true)
        {
            right = true;
        }
        if(up == true&& down == true && left == true && right == true)
        {
            alreadyMove = true;
        }
    }

}
