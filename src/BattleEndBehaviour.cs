using UnityEngine;

public class BattleEndBehaviour : MonoBehaviour {

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }
    public void GameOver() {

        Application.LoadLevel("GameOver");
    }
    public void BattleWon() {
        Debug.Log("The Player Won The Game");
        // Needs an object tagged Player with PlayerStats; health is read before LoadLevel replaces
        // this scene.
        DataContainer.Instance.playerHealth =  GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>().getCurrentHealth();
        Application.LoadLevel("World");
    }
}
