/*
 * Component added to tank cannonballs; its handlers are empty and it carries a static count value.
 */
using UnityEngine;

public class TankBallScript : MonoBehaviour {

    public static byte ENEMY_COUNT_ACHIEVEMENT = 2;

    public TankBallScript()
    {
    }

    public void Awake()
    {
    }

    public void OnCollisionEnter(Collision col)
    {
    }

}
