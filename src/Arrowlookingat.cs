/*
 * Turns this object each frame to face whichever of monk and Enemy is the only one active; when
 * both or neither are active it keeps its last rotation.
 */
using UnityEngine;

public class Arrowlookingat : MonoBehaviour
{
    public GameObject monk;
    public GameObject Enemy;
        
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (monk.activeSelf == true && Enemy.activeSelf == false)
        {
            gameObject.transform.LookAt(monk.transform);
        }
        else if (Enemy.activeSelf == true && monk.activeSelf == false)
        {
            gameObject.transform.LookAt(Enemy.transform);
        }
    }
}
