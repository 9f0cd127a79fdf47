/*
 * An enemy with three health points that flashes and takes Game.projectilePower damage per
 * projectile hit, then in Update, once health reaches zero, leaves remains and sometimes a pickup.
 */
using UnityEngine;
using System.Collections;

public class Thingie : MonoBehaviour
{
    public GameObject remains;
    public GameObject pickup;
    public Material materialLightUp;
    public AudioClip audioHit;
    private Material materialBasic;
    private int health = 3;

    public void Start ()
    {
        materialBasic = renderer.materials[0];
    }
    public void Update ()
    {
        if (health <= 0)
        {
             SelfDestruct();
        }
    }

    public void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag ("Projectile"))
        {
            Debug.Log ("Projectile-Enemy Collision");
            // Tells the projectile to destroy itself if it has a SelfDestruct handler; a power of
            // 1 takes three hits to kill.
            other.SendMessage("SelfDestruct", SendMessageOptions.DontRequireReceiver);
            int damage = Game.projectilePower;
            TakeDamage(damage);
        }
    }

    private IEnumerator Flash ()
    {
        renderer.material = materialLightUp;
        yield return new WaitForSeconds(0.1f);
        renderer.material = materialBasic;
    }

    private void TakeDamage (int damage)
    {
        // Coroutines can't start on an inactive object, hence the check.
        if (gameObject.activeSelf)
            StartCoroutine(Flash ());
        if (audioHit)
            audio.PlayOneShot(audioHit);
        health -= damage;
    }

    private void SelfDestruct ()
    {
        // Values 0 to 50 pass, so a pickup drops 51 times in 100.
        if (Random.Range(0, 100) <= 50)
        {
            if (pickup)
            {
                Instantiate(pickup, transform.position, transform.rotation);
            }
        }
        if(remains)
        {
            Instantiate(remains, transform.position, transform.rotation);
        }
        Destroy(gameObject);
    }
}
