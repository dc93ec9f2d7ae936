/*
 * Once Start has run, each frame publishes a score from the race manager's current time and pushes
 * the player's speed to the race UI. Start collects the checkpoint colliders from the children of
 * the race manager's checkpoint object, and canUpdate keeps Update idle until then.
 */
using UnityEngine;
using RacingGameKit;

public class GameManager : MonoBehaviour
{
    private bool canUpdate;

    public Race_Manager RaceManager;    
    public RaceUIMobileSample RaceUI;       
    public Rigidbody PlayerRigidbody;

    public GameObject CheckPointManager;
    public Collider[] CheckPoints;

    [SerializeField]
    private float score;

    public float Score
    {
        get
        {
            return this.score;
        }
    }

    private void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        this.CheckPointManager = this.RaceManager.CheckPoints;
        this.CheckPoints = this.CheckPointManager.GetComponentsInChildren<Collider>();

        this.canUpdate = true;      
    }

    // Update is called once per frame
    void Update()
    {
        if (!this.canUpdate)
            return;

        //Calculate score
        this.score = this.RaceManager.TimeCurrent * 1000;

        //Update the player's speed
        this.RaceUI.PlayerSpeed = this.PlayerRigidbody.velocity.magnitude * 3.6f;
    }

    public void ReturnToMainMenu()
    {
        Application.LoadLevel("MainMenu");
    }
}
