/*
 * Gives a stationary enemy base 100 health that drops with each bullet or missile hit and grows a
 * fire effect as damage builds. At zero health it plays a crash sound and spawns an explosion,
 * then two seconds later reports the kill through GamePlayManager.enemyKilled and removes itself.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
    private int Health = 100;
    private ParticleRenderer particleRenderer;
    private ParticleAnimator particleAnimator;
    void Start()
    {
        particleAnimator = (ParticleAnimator)this.transform.Find("fire/large flames").GetComponent(typeof(ParticleAnimator));
        particleRenderer = (ParticleRenderer)this.transform.Find("fire/large flames").GetComponent(typeof(ParticleRenderer));
        // The fire stays hidden until the first hit reaches showDamage.
        particleRenderer.enabled = false;
    }
    
    void Update()
    {

    }
    void OnCollisionEnter(Collision Target)
    {
        string TargetName = Target.collider.name;
        if (TargetName.CompareTo("Bullet") == 0)
        {
            Health -= 1;
        }
        else if (TargetName.CompareTo("Missile") == 0)
        {
            Health -= 10;
        }

        // Hits that land during the two-second delay find the destroy already scheduled.
        if (Health <= 0 && !IsInvoking("DestroyEnemyBase"))
        {
            SoundManager soundManager = (SoundManager)GameObject.FindGameObjectWithTag("SoundManager").GetComponent(typeof(SoundManager));
            soundManager.crashShipSound();

            GamePlayManager gameManager = (GamePlayManager)GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
            // The dying base is still in the scene and still counted, so 1 means it is the last
            // target; stopping the level timer here keeps time from running out during the
            // two-second delay.
            if (gameManager.activeEnemies == 1)
            {
                Constants.STOP_LEVEL_TIMER = true;
            }

            Instantiate(Resources.Load("FiresAndDamage/SmallExplosion"), gameObject.transform.position, gameObject.transform.rotation);
            Invoke("DestroyEnemyBase", 2f);
        }
        else
        {
            showDamage();
        }
    }

    void DestroyEnemyBase()
    {
        GamePlayManager gameManager = (GamePlayManager)GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
        gameManager.enemyKilled();
        Destroy(gameObject);
    }

    void showDamage()
    {
        if (!particleRenderer.enabled)
        {
            particleRenderer.enabled = true;
        }
        // Health 90 gives -0.9 and health 20 gives -0.2, so the particles shrink less and the
        // flames look larger as damage mounts.
        particleAnimator.sizeGrow = (Health / 100f) * -1;
    }

}
