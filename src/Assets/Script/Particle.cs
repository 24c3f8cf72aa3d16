/*
 * Makes a pickup fly toward the player each frame and, on touching a collider tagged
 * "PlayerSprite", add its value to MP, HP or SEN on the player state singleton, as chosen by its
 * serialized type. It then destroys itself. It also disappears after age seconds or when disabled.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{
    /// <summary>
    /// Read fresh on each access, so the particle keeps chasing the player as it moves.
    /// </summary>
    private Vector2 TargetPos { get { return Playerfile.PlayerManager.singleton.data.transform.position; } }
    [SerializeField] private ParticleType particleType;
    [SerializeField] private float speed;
    [SerializeField] private int value;
    [SerializeField] private float age;
    private void Start()
    {
        // The particle is removed after age seconds even if it never reaches the player.
        Destroy(gameObject, age);
    }

    private void Update()
    {
        // 飛向玩家
        transform.position = Vector2.MoveTowards(transform.position, TargetPos, speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // 粒子碰撞到玩家
        if (other.CompareTag("PlayerSprite"))
        {
            AddType(particleType);
            Destroy(gameObject);
        }
    }

    private void AddType(ParticleType type)
    {
        switch (type)
        {
            case ParticleType.MP:
                Playerfile.PlayerState.singleton.AddMP(value);
                break;
            case ParticleType.HP:
                Playerfile.PlayerState.singleton.AddHP(value);
                break;
            case ParticleType.SEN:
                Playerfile.PlayerState.singleton.AddSEN(value);
                break;
        }
    }

    private void OnDisable()
    {
        // Disabling the particle destroys it rather than leaving it inactive.
        Destroy(gameObject);
    }

    private enum ParticleType
    {
        MP, HP, SEN
    }
}
