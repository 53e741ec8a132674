/*
 * Steps an attack index through maxIndices slots from the raw vertical axis, wrapping at both
 * ends, and resetAttackSelection returns it to 0. No latch is kept, so each call with the stick
 * held moves one more step.
 */
using UnityEngine;

public class HandleAttackSelectionInput : MonoBehaviour {

    public int maxIndices = 3;

    private int _index;

    void Start()
    {
    }

    void Update()
    {
    }

    public void resetAttackSelection()
    {
        _index = 0;
    }
    
    public int updateAttackSelectionIndex()
    {
        //Check axis
        if (Input.GetAxisRaw("Vertical") >= 0.5)
        {
            _index = (_index + 1) % maxIndices;
        }

        if (Input.GetAxisRaw("Vertical") <= -0.5)
        {
            _index--;
            if (_index < 0)
            {
                _index = maxIndices-1;
            }
        }

        Debug.Log("Attack Selected Index " + _index);
        
        return _index;
    }
}
