/*
 * Drives the player's turn on the battle controller in two phases: choosing an attack, then
 * choosing an enemy. Each phase starts with its activate method and ends on Submit, which sends an
 * event to the PlayMaker state machine on the same object. Update polls the active phase's
 * selection every frame. _enableInput stays off from the Submit that ends attack choice until the
 * button is released, so the same press cannot also confirm an enemy.
 */
using UnityEngine;

public class HandlePlayerTurn : MonoBehaviour
{

    private bool _chooseAttack;
    private bool _chooseEnemy;

    private PlayMakerFSM _gameControllerStateMachine;
    private bool _enableInput = true;


    public int attackIndex;
    public int enemyIndex;

    public bool chooseAttack
    {
        get { return _chooseAttack; }
    }

    void Start()
    {
        _gameControllerStateMachine = GetComponent<PlayMakerFSM>();
    }

    void Update()
    {
        if (_chooseAttack)
        {
            manageChooseAttack();
        }

        if (_enableInput && _chooseAttack && Input.GetButtonDown("Submit"))
        {
            finishChooseAttackState();
            _enableInput = false;
        }

        if (Input.GetButtonUp("Submit"))
        {
            _enableInput = true;
        }

        if (_chooseEnemy)
        {
            manageChooseEnemy();
        }

        if (_enableInput && _chooseEnemy && Input.GetButtonDown("Submit"))
        {
            finishChooseEnemyState();
        }
    }

    public void activateChooseAttackState()
    {
        _chooseAttack = true;
        GetComponent<HandleAttackSelectionInput>().resetAttackSelection();

        // Hands over to the player camera from whichever camera CameraBehaviour holds as active.
        moveCamera();
    }

    void moveCamera()
    {
        CameraBehaviour cameras = GetComponent<CameraBehaviour>();
        cameras.activatePlayerCamera(cameras.getActiveCamera());
    }

    void manageChooseAttack()
    {
        attackIndex = GetComponent<FightInterface>().updateAttackSelectionIndex();
    }

    void finishChooseAttackState()
    {

        _chooseAttack = false;
        _gameControllerStateMachine.SendEvent("AttackHasBeenChosen");
    }



    public void activateChooseEnemyState()
    {
        // Index 2 is the defensive ability in PlayerStats, so this choice skips enemy selection
        // and sends Heal instead.
        if (attackIndex == 2)
        {
            _gameControllerStateMachine.SendEvent("Heal");
        }
        else
        {
            _chooseEnemy = true;
            GetComponent<HandleEnemySelectionInput>().resetEnemySelection();
        }
    }

    void manageChooseEnemy()
    {
        enemyIndex = GetComponent<HandleEnemySelectionInput>().updateEnemySelectionIndex();
    }

    void finishChooseEnemyState()
    {
        _chooseEnemy = false;

        _gameControllerStateMachine.SendEvent("Attack");
        _enableInput = true;
    }

}
