/*
 * Runs an enemy's life from neutral to team minion. A neutral enemy wanders until a player's
 * infection shot gives it that player's tag, Red for Player 1 or Blue for Player 2. From then on,
 * Hp counts down at InfectionCount per second while further shots from either player raise or
 * lower the count. When Hp reaches zero the enemy is fully infected: it chases and damages the
 * opposing player on contact, and only that player's kill shots, through HpInfected, can destroy
 * it. Bullet drives each change through InfectedHp, and Update acts on the resulting tag and
 * flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hp_System : MonoBehaviour
{
    //1. Enemy Life
    public float Hp;        //1.1 Life for neutral.
    /// <summary>
    /// Kill-shot health once fully infected; also the value Hp is reset to when an infection is
    /// undone.
    /// </summary>
    public float HpInfected;//1.2 If team.
    public bool infected;   //1.3 Infected with projectile.


    //2. Enemy infected system
    public bool infectedComplete;
    /// <summary>
    /// Countdown rate in Hp per second. Hits from the owning player raise it, the other player's
    /// infection shots lower it, and zero or less undoes the infection.
    /// </summary>
    public int InfectionCount;

    //3. Enemy atack player
    public int Damage;
    public float Speed;

    /// <summary>
    /// Player1 and Player2, looked up by name in Start; Blue enemies chase the first, Red ones the
    /// second.
    /// </summary>
    public GameObject EnemyObjetive;
    public GameObject EnemyObjetive2;

    public float AttackSpeed;
    /// <summary>
    /// Counts down every frame and is reset to AttackSpeed after each contact hit; a hit lands only
    /// when it is zero or less.
    /// </summary>
    public float TimeAttackSpeed;

    public float TimeToDamage;
    /// <summary>
    /// Makes the switch to fully infected run only on the first frame Hp reaches zero.
    /// </summary>
    int Counts = 0;

    public Text PorcentInfection;

    public bool IsSlime;

    public GameObject Enemy1;
    public GameObject Enemy2;
    public GameObject Enemy3;

    public GameObject ColorChanger;

    bool activeLookAt;

    /// <summary>
    /// Seconds until a new wander target is picked; it starts at zero, so the first wander step
    /// picks one.
    /// </summary>
    float MovementTime;
    Vector3 NewPos;

    void Start()
    {
        EnemyObjetive = GameObject.Find("Player1");
        EnemyObjetive2 = GameObject.Find("Player2");

        // Order matters: every name contains "Enemy", so the more specific names are tested first;
        // names with the "(Clone)" suffix added by Instantiate still match.
        if (gameObject.name.Contains("Enemy 2"))
        {
            ColorChanger = Enemy3;
            ColorChanger.GetComponent<Renderer>().material.SetColor("_Color", new Color32(171, 131, 0, 255));
        }

        else if (gameObject.name.Contains("Enemy 1"))
        {
            ColorChanger = Enemy2;
            ColorChanger.GetComponent<Renderer>().material.SetColor("_Color", new Color32(150, 150, 150, 255));
        }
        else if (gameObject.name.Contains("Enemy"))
        {
            ColorChanger = Enemy1;
            ColorChanger.GetComponent<Renderer>().material.SetColor("_Color", new Color32(82, 203, 83, 255));
        }
    }

    void Update()
    {

        // Zeroing velocity each frame keeps collisions from leaving the body drifting; all motion
        // comes from setting the transform.
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        if (transform.position.y > 1)
        {
            transform.position = new Vector3(transform.position.x, 1, transform.position.z);
        }

        TimeAttackSpeed -= Time.deltaTime;
        
        if (infected == false)
        {
            MoveAleatory();
        }

        else if (infected == true)
        {
            if(infectedComplete == false)
            {
                MoveAleatory();
            }

            // With Hp 10 and InfectionCount 2, the countdown reaches zero after 5 seconds.
            Hp -= Time.deltaTime * InfectionCount;

            if (Hp >= 0)
            {
                // Shows the countdown rounded to two digits, so 7.6 shows as "08"; the label is
                // blanked once it passes below zero.
                PorcentInfection.text = Hp.ToString("00");
            }
            else
            {
                PorcentInfection.text = string.Empty;
            }

            if (Hp <= 0)
            {
                

                // Sets infectedComplete, which ends wandering and enables contact attacks and
                // kill-shot damage.
                if (Counts == 0)
                {
                    infectedComplete = true;
                    activeLookAt = true;

                    MovementTime -= Time.deltaTime;

                    NewPos.y = 1.5f;

                    transform.position = Vector3.MoveTowards(transform.position, NewPos, Time.deltaTime * Speed);
                    var TargetDir = NewPos - transform.position;
                    var Rotation = Quaternion.LookRotation(TargetDir);
                    transform.rotation = Quaternion.Slerp(transform.rotation, Rotation, Time.deltaTime * 8f);

                    if (MovementTime <= 0)
                    {
                        MovementTime = Random.Range(1f, 5f);
                        MovementDir();
                    }

                    Counts++;
                }

                // Blue enemies belong to Player 2 and chase Player 1; LookPos keeps the enemy's
                // own height, so it turns without tilting.
                if(gameObject.tag == "Blue")
                {
                    NewPos.y = transform.position.y;
                    Vector3 ChasePos = new Vector3(EnemyObjetive.transform.position.x, 1.5f, EnemyObjetive.transform.position.z);
                    transform.position = Vector3.MoveTowards(transform.position, ChasePos, Speed * Time.deltaTime);
                    Vector3 LookPos = new Vector3(EnemyObjetive.transform.position.x, transform.position.y, EnemyObjetive.transform.position.z);
                    transform.LookAt(LookPos);

                    if (gameObject.name.Contains("Enemy 2"))
                    {
                        ColorChanger = Enemy3;
                    }

                    else if (gameObject.name.Contains("Enemy 1"))
                    {
                        ColorChanger = Enemy2;
                    }
                    else if (gameObject.name.Contains("Enemy"))
                    {
                        ColorChanger = Enemy1;
                    }
                    // Same tint as Player 2's infection bullets in PlayerController.
                    ColorChanger.GetComponent<Renderer>().material.SetColor("_Color", new Color32(56, 78, 219, 255));
                }

                else if (gameObject.tag == "Red")
                {
                    Vector3 ChasePos = new Vector3(EnemyObjetive2.transform.position.x, 1.5f, EnemyObjetive2.transform.position.z);
                    transform.position = Vector3.MoveTowards(transform.position, ChasePos, Speed * Time.deltaTime);
                    Vector3 LookPos = new Vector3(EnemyObjetive2.transform.position.x, transform.position.y, EnemyObjetive2.transform.position.z);
                    transform.LookAt(LookPos);
                    

                    if (gameObject.name.Contains("Enemy 2"))
                    {
                        ColorChanger = Enemy3;
                    }

                    else if (gameObject.name.Contains("Enemy 1"))
                    {
                        ColorChanger = Enemy2;
                    }
                    else if (gameObject.name.Contains("Enemy"))
                    {
                        ColorChanger = Enemy1;
                    }
                    // Same tint as Player 1's infection bullets.
                    ColorChanger.GetComponent<Renderer>().material.SetColor("_Color", new Color32(219, 56, 56, 255));
                }
            }

        }
    }

    /// <summary>
    /// Moves toward NewPos at Speed, turns smoothly toward it, and picks a new target and a new 1
    /// to 5 second duration when the timer runs out.
    /// </summary>
    public void MoveAleatory()
    {
        MovementTime -= Time.deltaTime;

        NewPos.y = 0.5f;

        transform.position = Vector3.MoveTowards(transform.position, NewPos, Time.deltaTime * Speed);
        var TargetDir = NewPos - transform.position;
        var Rotation = Quaternion.LookRotation(TargetDir);
        transform.rotation = Quaternion.Slerp(transform.rotation, Rotation, Time.deltaTime * 8f);

        if (MovementTime <= 0)
        {
            MovementTime = Random.Range(1f, 5f);
            MovementDir();
        }
    }


    /// <summary>
    /// Damages the opposing player while touching it, only once fully infected and only when the
    /// cooldown has run out.
    /// </summary>
    public void OnTriggerStay(Collider Enemy)
    {
        if (Enemy.transform.name == "Player2" && infectedComplete == true && gameObject.tag == "Red")
        {
            if (TimeAttackSpeed <= 0)
            {
                Enemy.gameObject.GetComponent<PlayerController>().Life -= Damage;
                TimeAttackSpeed = AttackSpeed;
            }
        }

        else if (Enemy.name == "Player1" && infectedComplete == true && gameObject.tag == "Blue")
        {
            if (TimeAttackSpeed <= 0)
            {
                Enemy.gameObject.GetComponent<PlayerController>().Life -= Damage;
                TimeAttackSpeed = AttackSpeed;
            }
        }
    }

    /// <summary>
    /// Same hit on first contact; since both handlers share the cooldown, contact hits come at most
    /// once per AttackSpeed seconds.
    /// </summary>
    public void OnTriggerEnter(Collider Enemy)
    {
        if (Enemy.transform.name == "Player2" && infectedComplete == true && gameObject.tag == "Red")
        {
            activeLookAt = false;

            if (TimeAttackSpeed <= 0)
            {
                Enemy.gameObject.GetComponent<PlayerController>().Life -= Damage;
                TimeAttackSpeed = AttackSpeed;
            }
        }

        else if (Enemy.name == "Player1" && infectedComplete == true && gameObject.tag == "Blue")
        {
            activeLookAt = false;

            if (TimeAttackSpeed <= 0)
            {
                Enemy.gameObject.GetComponent<PlayerController>().Life -= Damage;
                TimeAttackSpeed = AttackSpeed;
            }
        }
    }


    public void MovementDir()
    {
       // Integer Random.Range excludes the maximum, so x falls from -5 to 30 and z from -5 to 23,
       // the same area Spawn uses.
       NewPos = new Vector3(Random.Range(-5, 31), 0.5f, Random.Range(-5, 24));
    }

    /// <summary>
    /// Damage is 1 from Bullet; ShotType is true for an infection shot and false for a kill shot.
    /// The effect depends on the enemy's stage.
    /// </summary>
    public void InfectedHp(int Damage, int Player, bool ShotType)
    {
        //El infectedComplete es para cuando ya esta infectado y sea de otro color, depende del projectil.
        if (infectedComplete)
        {
            // Only kill shots from the opposing player hurt it, for example Player 2 against a Red
            // enemy.
            if (Player == 2 && gameObject.tag == "Red" && ShotType == false)
            {
                HpInfected -= Damage;
            }

            else if (Player == 1 && gameObject.tag == "Blue" && ShotType == false)
            {
                HpInfected -= Damage;
            }

            if (HpInfected <= 0)
            {
                // A Slime first tries to split into copies of its team.
                if (IsSlime == true)
                {
                    gameObject.GetComponent<Slime>().SpawnSlimers(gameObject.tag);
                }
                Destroy(gameObject); 
            } //Cuando éste llegue a muerto, ya sea porque acabe su barra de vida o porque fue dañado por projectiles, el enemigo morirá y desaparecerá del mapa.
        }

        //De no estar infectado, dependiendo de qué color sea la bala de cada projectil, es cómo se infectará el enemigo
        else if (infected)
        {


            // Infection shots from the owning player raise the count and the other player's lower
            // it; kill shots change nothing at this stage.
            if(Player == 2)
            {
                if (gameObject.tag == "Blue" && ShotType == true)
                {
                    InfectionCount++;
                }

                else if (gameObject.tag == "Red")
                {
                    if (ShotType == true)
                    {
                        InfectionCount--;
                    }
                }
            }

            else if( Player == 1)
            {
                if (gameObject.tag == "Blue" && ShotType == true)
                {
                    InfectionCount--;
                }

                else if (gameObject.tag == "Red")
                {
                    if (ShotType == true)
                    {
                        InfectionCount++;
                    }
                }
            }


            // Cancelled infection: the enemy turns Neutral again, with Hp reset to HpInfected.
            if (InfectionCount <= 0)
            {
                Hp = HpInfected;
                infected = false;
                gameObject.tag = "Neutral";
                PorcentInfection.text = string.Empty;
            }
        }

        else if (infected == false)
        {
            // Every hit counts here, kill shots included, but only an infection shot sets the
            // team.
            InfectionCount++;

            if (Player == 2 && ShotType == true)
            {
                infected = true;
                gameObject.tag = "Blue";
                PorcentInfection.color = Color.blue;
            }
            else if (Player == 1)
            {
                if (ShotType == true)
                {
                    infected = true;
                    gameObject.tag = "Red";
                    PorcentInfection.color = Color.red;
                }
            }
        }
    }


    void OnTriggerExit(Collider Enemy)
    {
        if (Enemy.transform.name == "Player2" && infectedComplete == true && gameObject.tag == "Red")
        {
            activeLookAt = true;
        }

        else if (Enemy.name == "Player1" && infectedComplete == true && gameObject.tag == "Blue")
        {
            activeLookAt = true;
        }
    }

}
