/*
 * Drives a bystander figure that plays random idle clips until the player comes within 1.5 units
 * on both x and z, then plays a death clip and flies off along a bouncing arc. Awake randomizes
 * the flight speeds, Start begins the idle loop, and Update runs the proximity check or the
 * flight. The beAttack flag ends the idle loop.
 */
using UnityGameFramework.Runtime;
using UnityEngine;

namespace EvdeRia {
public class BadManComp : MonoBehaviour
{
        string[] anims = new string[] { "Ani_Manidle4", "Ani_Manidle5" };
bool beAttack;
private float gravity = 20f;
private float jumpSpeed = 10f;
private float moveSpeedz = 5f;
float moveSpeedx = 5;

Transform ctransform;
Animator animator;
float currentFloorY;
void Awake()
{
    ctransform = transform;
    currentFloorY = ctransform.position.y;
    animator = GetComponent<Animator>();

    // GetRandom wraps System.Random.Next, so the upper bound is exclusive: jump speed is 5 to 24,
    // forward speed 2 to 5, and sideways speed -1, 0 or 1 units per second.
    jumpSpeed = GameFramework.Utility.Random.GetRandom(5,25);
    moveSpeedz = GameFramework.Utility.Random.GetRandom(2, 6);
    moveSpeedx = GameFramework.Utility.Random.GetRandom(-1, 2);
}
void Start()
{
    playAnim();
    
}
void playAnim()
{
    // Once hit, the pending coroutine ends here and the idle loop stops.
    if (beAttack) return;

        if (animator == null) return;
        int animIndex = GameFramework.Utility.Random.GetRandom(0,2);
            animator.CrossFade(anims[animIndex], 0.6f, 0, 0f);
   
        // Waits from 3 up to just under 4.4 seconds before the next idle clip.
        float delay = (float)GameFramework.Utility.Random.GetRandomDouble() * 1.4f + 3f;
    StartCoroutine(delayAnim(delay));
}

System.Collections.IEnumerator delayAnim(float delay)
{
    yield return new WaitForSeconds(delay);
    playAnim();
}

void Update()
{
    if (beAttack)
    {
        // Forward speed starts at 2 or more and reaches zero only when a bounce stops the figure,
        // so this freezes it where it settled.
        if(moveSpeedz == 0f)
        {
            return;
        }
        float delta = Time.deltaTime;
        Vector3 pos = ctransform.position;
        pos.y += jumpSpeed * delta;
        pos.z += moveSpeedz * delta;
        pos.x += moveSpeedx*delta;

        jumpSpeed -= gravity*delta;

        // Ground exists only within 3 units of x = 0; farther out the figure keeps falling.
        if( Mathf.Abs(pos.x) < 3f &&  pos.y <= currentFloorY)
        {
            pos.y = currentFloorY;
            // Each bounce keeps a third of the speed, e.g. landing at -15 rebounds at 5, then
            // about 1.7, then 0.56, and the next falls under 0.5 and stops.
            jumpSpeed = Mathf.Abs(jumpSpeed / 3f);
            moveSpeedz /= 2;
            if (jumpSpeed <= 0.5f)
            {
                jumpSpeed = 0f;
                moveSpeedz = 0f;
            }
        }
        ctransform.position = pos;
    }
    else
    {
            if (Game.instance.CurrentGame.Player != null)
            {
                MyPlayerEntity player = Game.instance.CurrentGame.Player;
                float disX = Mathf.Abs(transform.position.x - player.CachedTransform.position.x);
                
                float disZ = Mathf.Abs(transform.position.z - player.CachedTransform.position.z);
                
                // The zone is a 3 by 3 square around the player, not a circle.
                if (disX <= 1.5f && disZ <= 1.5f)
                {
                    beAttack = true;
                    if(animator != null)
                    {
                        animator.Play("Ani_ManDie",0);
                    }
                }
            }
    }
}
	}
}
