 using UnityEngine;
    /// <summary>
    /// Removes a projectile either four seconds after it spawns or on its first collision,
    /// whichever comes first.
    /// </summary>
    public class BulletsDestroyer : MonoBehaviour
    {
        private float LifeTime = 0;
        // Use this for initialization
        void Start()
        {
        }
        // Update is called once per frame
        void Update()
        {
            LifeTime += Time.deltaTime;
            if (LifeTime > 4)
            {
                Destroy(gameObject);
            }       
        }
        void OnCollisionEnter(Collision Target)
        {
            Destroy(this.gameObject);
        }
    }
