/*
 * Keeps player and world state across scene loads as one persistent instance reached through
 * Instance. The first copy to wake becomes the instance and survives loads. Any later copy
 * destroys its own game object, so each scene can hold one without doubling it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataContainer : MonoBehaviour {

    private static DataContainer instance;
    public int playerHealth;

    public int playerFlowers;
    public int playerLight;

    public Vector3 playerRoamingPosition;
    public Quaternion playerRoamingRotation;
    public Vector3 cameraOffset;

    public bool initialRoamingState;

    public Dictionary<string, Vector3> flowers;
    public Dictionary<string, Vector3> enemies;


    public static DataContainer Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            initialRoamingState = true;
            flowers = new Dictionary<string, Vector3>();
            enemies = new Dictionary<string, Vector3>();
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start () {
	}
	
	void Update () {
	
	}

}
