/*
 * In Awake, finds the scene object named GameManager and keeps its GameManager component in the
 * public field.
 */
using UnityEngine;

public class Register : MonoBehaviour
{
    public GameManager GameManager;

    private void Awake()
    {
        this.GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();        
    }

    // Use this for initialization
    void Start()
    {
        
    }
}
