/*
 * Drives an enemy ship from level 5 on. Each LateUpdate holds the ship at a fixed height and
 * steers it toward the player ship while that ship is between 4 and 45 units away, firing bullets
 * at close range and missiles at long range. Collisions lower its 50 health; at zero it plays a
 * crash sound, spawns an explosion and reports its death to GamePlayManager two seconds later. The
 * fire effect appears on first damage and is scaled by remaining health and current speed.
 */
using UnityEngine;
using System.Collections;

public class Follow : MonoBehaviour
{
    public Transform target;

    private int Health = 50;

    private Transform EnemySmallGun;
    private Transform EnemyMissileGun;
    private Transform GunsReference;

    public int fixedPosition = 0;
    public Vector3 fixedPositionAxis;

    private bool isFollowing = false;
    public float smoothTime = 0.3f;
    private ParticleRenderer particleRenderer;
    private ParticleAnimator particleAnimator;

    private float speed = 0;
    private float enemyMaxSpeed = 1.2f;
    private float enemyMinspeed = -0.15f;
    public float acceleration = 1.0f;

    private Transform thisTransform;
    private Vector2 velocity;

    /// <summary>
    /// Seconds since the last shot of either kind; bullets and missiles share this one cooldown.
    /// </summary>
    private float ReadyTime = 0;
    private float distance;

    void Start()
    {
        Debug.Log("Fixed position : "+fixedPosition);
        target = GameObject.FindGameObjectWithTag("PlayerShip").transform;

        GunsReference = GameObject.FindGameObjectWithTag("EnemyGunsRef").transform;

        EnemySmallGun = transform.Find("EnemyBulletNozzle");
        EnemyMissileGun = transform.Find("EnemyMissileNozzle");

        particleAnimator = (ParticleAnimator)this.transform.Find("fire/large flames").GetComponent(typeof(ParticleAnimator));
        particleRenderer = (ParticleRenderer)this.transform.Find("fire/large flames").GetComponent(typeof(ParticleRenderer));
        particleRenderer.enabled = false;

        thisTransform = transform;
        speed = 0;
    }

    void LateUpdate()
    {
        ReadyTime += Time.deltaTime;
		// Up to level 4 the ship stays still, and a ship at zero health stops moving and firing
		// while its destroy is pending.
		if (Constants.CURRENT_LEVEL > 4 && Health > 0) {
            Vector3 movedPos = transform.position;
            movedPos.y = 0.6f;
            transform.position = movedPos;
            followIt ();
            rotateGuns ();
        }
    }

    void  rotateGuns() {
        if (EnemySmallGun != null && EnemyMissileGun != null) {
            EnemySmallGun.LookAt (GunsReference);
            EnemyMissileGun.LookAt (GunsReference);
        }
    }

    void followIt()
    {
        distance = Vector3.Distance(thisTransform.position, target.position);
        // At exactly 4 or 45 units neither branch runs. doFire is only reached here, so bullets
        // fire between 4 and 25 units and missiles between 25 and 45.
        if (distance < 45 && distance > 4)
        {
            isFollowing = true;

            transform.LookAt(target);
            // Acceleration follows the player's joystick input. With JoyStickY at 1, acceleration
            // 1 and a 0.02 s frame, speed rises by 0.02 per frame and reaches the 1.2 cap after 60
            // frames; negative input pulls it down to -0.15.
            speed += (Constants.JoyStickY * acceleration) * Time.deltaTime;
            if (speed > enemyMaxSpeed)
            {
                speed = enemyMaxSpeed;
            }
            else if (speed < enemyMinspeed)
            {
                speed = enemyMinspeed;
            }
            transform.Translate(0, 0, speed * Time.deltaTime);
            doFire();
        }
        // isFollowing is never cleared, so once the ship has chased the player it is snapped back
        // to fixedPositionAxis on every frame it is more than 45 units away.
        if (distance > 45 && isFollowing)
        {
            thisTransform.position = fixedPositionAxis;
        }
    }
        
    void OnCollisionEnter(Collision Target)
    {
        string TargetName = Target.collider.name;
        // Touching the water costs nothing and skips the damage effect. Other colliders that match
        // no case still refresh the effect without any health loss.
        if(TargetName.CompareTo("WaterSurface") != 0) {
            if(Health > 0) {
                if (TargetName.CompareTo("Bullet") == 0) {
                    Health -= 1;
                } else if (TargetName.CompareTo("Missile") == 0) {
                    Health -= 10;
                } else if (Target.collider.tag.CompareTo("PlayerShip") == 0) {
                    Health -= 25;
                }

                Debug.Log("Enemy Health :" + Health);
                showDamage ();
            }
        }

        // This check sits outside the health guard, so the death path is tried on every contact
        // once health reaches zero; IsInvoking keeps a second destroy from being scheduled.
        if (Health <= 0 && !IsInvoking("DestroyEnemyShip"))
        {
            SoundManager soundManager = (SoundManager)GameObject.FindGameObjectWithTag("SoundManager").GetComponent(typeof(SoundManager));
            soundManager.crashShipSound();

            GamePlayManager gameManager = (GamePlayManager)GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
            if (gameManager.activeEnemies == 1)
            {
                Constants.STOP_LEVEL_TIMER = true;
            }
            Instantiate(Resources.Load("FiresAndDamage/SmallExplosion"), gameObject.transform.position, gameObject.transform.rotation);
            

            Invoke("DestroyEnemyShip", 2.0f);
        }
    }

    void DestroyEnemyShip ()
    {
        GamePlayManager gameManager = (GamePlayManager)GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
        gameManager.enemyKilled();
        Destroy(gameObject);
    }

    public void doFire()
    {
        if (distance < 25 &&  ReadyTime > 0.5f)
        {
            Quaternion objRotation = EnemySmallGun.rotation;
            objRotation *= Quaternion.Euler(90, 0, 0);

            GameObject fireRound =
                (GameObject)Instantiate(
                        Resources.Load("FiresAndDamage/Bullet"),
                        EnemySmallGun.position,
                        objRotation
                        );

            fireRound.rigidbody.velocity = EnemySmallGun.TransformDirection(Vector3.forward * 5);

            ReadyTime = 0;
        }
        else if (distance > 25 && ReadyTime > 5f)
        {
            Quaternion objRotation = EnemyMissileGun.rotation;
            objRotation *= Quaternion.Euler(90, 0, 0);

            GameObject fireRound =
                (GameObject)Instantiate(
                        Resources.Load("FiresAndDamage/Missile"),
                        EnemyMissileGun.position,
                        objRotation
                        );

            fireRound.rigidbody.velocity = EnemyMissileGun.TransformDirection(Vector3.forward * 20);

            ReadyTime = 0;
        }
    }
    
    void showDamage()
    {
        if(!particleRenderer.enabled) {
            particleRenderer.enabled = true;
        }
        
        particleAnimator.sizeGrow = (Health / 100f) * -1;

        if (speed < 0)
        {
            // Speed 1 gives a force of (5, 3, -5) and speed -0.1 gives (-0.5, 3, -0.5); in both
            // branches the z component is zero or negative.
            particleAnimator.force = new Vector3 (speed * 5, 3, speed * 5);
        }
        else
        {
            particleAnimator.force = new Vector3(speed * 5, 3, -speed * 5);
        }
    }

    IEnumerator sinkIt()
    {
        Vector3 pointA = transform.position;
        Vector3 pointB = transform.position;
        pointB.y = pointB.y - 0.3f;
        while (true)
        {
            // Each pass starts again from pointA, so the ship repeatedly sinks 0.3 units over
            // three seconds and then jumps back up.
            yield return StartCoroutine(MoveObject(transform, pointA, pointB, 3.0f));
        }
    }

    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0.0f;
        // i grows by deltaTime / time, so with time 3 the lerp reaches endPos after about three
        // seconds; the last step can push i past 1, which Vector3.Lerp clamps.
        float rate = 1.0f / time;
        while (i < 1.0)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    }
}
