/*
 * Drives falling enemies and the spawner that creates them. Each Enemy moves by setting its
 * Rigidbody2D velocity from ConstantDownSpeed and SideRandomMove. Charge, teleport, zig-zag,
 * freeze, poison and water, bridge or wall contact change those two values and then call
 * SetVelocity, while Invoke-based loops (Teleport, ChangeSide, InvokeDamageForWall) keep
 * rescheduling themselves. Shell hits arrive through OnTriggerEnter2D, which applies damage and
 * any area freeze, damage, poison or chain-lightning effect to nearby enemies. EnemySpawner picks
 * a prefab by normalized weights on a timer, places it between LeftX and RightX, and fires
 * gold-threshold events that spawn extra enemies or shift weights. Pause state is a static flag
 * per class, so one pause call stops every enemy, or the spawner, at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using Assets.Scripts.WizzardSwipeEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody2D))]
public class Enemy : MonoBehaviour, IPauseable
{
    #region Settings values
    [Header("Moving speed")]
    [Range(0, -5)]
    public float ConstantDownSpeed = -0.5f;
    [Header("Charge settings")]
    public float TimeForCharge = 2f;
    [Range(1, 10)]
    public float ChargeSpeedMultyply = 3f;
    /// <summary>
    /// Delay between retries of TimeoutForDestroy while the game is not running.
    /// </summary>
    private float _timeForDestroy = 30f;
    [Header("Unit parametrs")]
    [Space(10)]
    public int Health = 1; //hp
    /// <summary>
    /// Health after level scaling; the health bar fill is Health divided by this.
    /// </summary>
    private int _startHealth = 1;
    private float _startConstantDownSpeed = -0.5f;
    public int Damage = 1; //attack
    public int Money = 1;
    [Header("Teleportation settings")]
    [Space(10)]
    public bool Teleportation = false;
    public float TimeForTeleport = 3f;
    /// <summary>
    /// Offset added to the position on each teleport; its x sign flips after every jump, so the
    /// enemy hops back and forth.
    /// </summary>
    public Vector3 TeleportationVector;
    [Header("Zig-zag moving settings")]
    [Space(10)]
    public bool RandomSide = false;
    public float TimeForRandomSide = 3f;
    [Range(-5, 5)]
    public float SideRandomMove = 0f;
    /// <summary>
    /// Set on water or bridge contact; it makes SetVelocity include the side component and makes
    /// later water contacts do nothing.
    /// </summary>
    private bool GoToBrige = false;
    /// <summary>
    /// While true, shells that hit are destroyed without dealing damage.
    /// </summary>
    private bool Immunity = false;
    private Rigidbody2D _rigidbody2D;
    private AudioSource _audioSource;
    public AudioClip DeathSound;
    public AudioClip IceBodySound;
    public AudioClip LightBodySound;
    public AudioClip PoisonBodySound;
    public AudioClip FireBodySound;
    public AudioClip AttackSound;
    public AudioClip SimpleBodySound;
    private Image _imageHealthBar;
    #region Resists
    [Header("Resistants")]
    [Space(10)]
    [Range(-100, 100)]
    public int FreezeResistant; //-100..100 
    [Range(-100, 100)]
    public int PoisonResistant;//-100..100
    [Range(-100, 100)]
    public int LightResistant;//-100..100
    [Range(-100, 100)]
    public int FireResistant;//-100..100
    /// <summary>
    /// Percent removed from each hit in TakeDamage; negative values add damage.
    /// </summary>
    [Range(-100, 100)]
    public int Armor;//-100..100
    private int _startArmor;
    #endregion
    #endregion

    /// <summary>
    /// True while frozen; charge end, teleport, side change and wall attacks check it and defer
    /// their velocity changes or damage.
    /// </summary>
    private bool _freeze;
    private Animator _animator;

    #region Charge and standart options
    /// <summary>
    /// Called once from Start, so every enemy begins with a burst of speed that StopCharge undoes
    /// after TimeForCharge seconds.
    /// </summary>
    public void Charge()
    {
        ConstantDownSpeed *= ChargeSpeedMultyply;
        _animator.speed *= ChargeSpeedMultyply;
        SetVelocity();
        Invoke("StopCharge", TimeForCharge);
    }

    private void StopCharge()
    {
        // Velocity is reapplied only when the enemy can move; otherwise only the stored speeds are
        // reset, and the next SetVelocity call, such as the one in EditFreeze or OnPlayGame,
        // applies them.
        if (!_freeze && !_pause && Health > 0)
        {
            ConstantDownSpeed = _startConstantDownSpeed;
            _animator.speed = 1;
            SetVelocity();
            return;
        }
        ConstantDownSpeed = _startConstantDownSpeed;
        _animator.speed = 1;
    }

    public void SetImmunity(bool value = false)
    {
        Immunity = value;
    }

    /// <summary>
    /// Starts the 1.3 s teleport: the enemy stops and turns immune, and InvokeSetTeleportFalse
    /// completes the jump.
    /// </summary>
    public void Teleport()
    {
        if (_freeze || _pause)
        {
            Invoke("Teleport", TimeForTeleport);
            return;
        }

        //teleportation
        if (Teleportation)
        {
            _animator.SetBool("Teleport", true);
            ConstantDownSpeed = 0;
            SetImmunity(true);
            SetVelocity();
            Invoke("InvokeSetTeleportFalse", 1.3f);
        }
        // Teleport reschedules itself whether or not Teleportation is set, so the loop keeps
        // running after a wall or water turns teleporting off. While frozen or paused it only
        // reschedules.
        Invoke("Teleport", TimeForTeleport);
    }

    private void InvokeSetTeleportFalse()
    {
        // If the jump would leave the spawner's LeftX..RightX band, the x offset is reversed
        // first; e.g. x 4, offset 2, RightX 5: 6 > 5, so the enemy moves to 2, and the flip after
        // the move restores the offset to 2.
        if (transform.position.x + TeleportationVector.x < EnemySpawner.Singleton.LeftX || transform.position.x + TeleportationVector.x > EnemySpawner.Singleton.RightX)
        {
            TeleportationVector.x *= -1;
        }
        if (!_freeze && !_pause)
        {
            ConstantDownSpeed = _startConstantDownSpeed;
            SetVelocity();
        }
        SetImmunity(false);
        transform.position += TeleportationVector;
        // Flipping after the move makes the next teleport go back the other way.
        TeleportationVector.x *= -1;
        _animator.SetBool("Teleport", false);
    }

    /// <summary>
    /// Runs from Start; it caches the components SetVelocity needs, and with RandomSide the first
    /// ChangeSide call flips SideRandomMove at once and begins its loop.
    /// </summary>
    private void movingStartSettings()
    {
        _animator = GetComponent<Animator>();
        _rigidbody2D = GetComponent<Rigidbody2D>();
        if (RandomSide)
        {
            ChangeSide();
        }
        if (Teleportation)
        {
            Invoke("Teleport", TimeForTeleport);
        }
        if (InGame())
        {
            SetVelocity();
        }
    }

    public void SetVelocity()
    {
        // Nothing moves while paused, lost or won; OnPlayGame sets the velocity again.
        if (_rigidbody2D == null || !InGame())
        {
            return;
        }
        // The side component applies only in zig-zag or bridge mode, so a SideRandomMove set in
        // the inspector has no effect otherwise.
        if (RandomSide || GoToBrige)
        {
            _rigidbody2D.velocity = new Vector2(SideRandomMove, ConstantDownSpeed);
        }
        else
        {
            _rigidbody2D.velocity = new Vector2(0, ConstantDownSpeed);
        }
    }

    public void ChangeSide()
    {
        // While frozen or paused the side is kept and the loop only reschedules.
        if (_freeze || _pause) { Invoke("ChangeSide", TimeForRandomSide); return; }
        if (RandomSide)
        {
            SideRandomMove *= -1;
            SetVelocity();
        }
        Invoke("ChangeSide", TimeForRandomSide);
    }

    /// <summary>
    /// Destroys the enemy once the game is running; while paused it checks again every
    /// _timeForDestroy seconds.
    /// </summary>
    private void TimeoutForDestroy()
    {
        if (InGame())
        {
            Destroy(this.gameObject);
            return;
        }
        Invoke("TimeoutForDestroy", _timeForDestroy);
    }
    #endregion

    #region IPause methods

    #region Variables
    /// <summary>
    /// Static, so pausing through any one enemy stops all enemies and resuming through any one
    /// resumes them; EnemySpawner keeps its own separate flag.
    /// </summary>
    private static bool _pause = false;

    #endregion

    #region Methods
    public bool InGame()
    {
        return !_pause;
    }

    public void OnPauseGame()
    {
        _pause = true;
        // _rigidbody2D and _animator are both cached in Start, so this check skips enemies that
        // have not started yet; those still see the shared flag.
        if (_rigidbody2D != null)
        {
            _animator.speed = 0;
            _rigidbody2D.velocity = new Vector2(0, 0);
        }
    }

    public void OnLoseGame()
    {
        _pause = true;
        if (_rigidbody2D != null)
        {
            _animator.speed = 0;
            _rigidbody2D.velocity = new Vector2(0, 0);
        }
    }

    public void OnWinGame()
    {
        _pause = true;
        if (_rigidbody2D != null)
        {
            _animator.speed = 0;
            _rigidbody2D.velocity = new Vector2(0, 0);
        }
    }

    public void OnPlayGame()
    {
        // EnemySpawner calls this on new enemies before their Start runs, and then it only clears
        // the flag.
        _pause = false;
        if (_rigidbody2D != null)
        {
            _animator.speed = 1;
            SetVelocity();
        }
    }
    #endregion
    #endregion

    #region Editing parametrs
    private void Start()
    {
        // Start values are captured before Charge multiplies ConstantDownSpeed, so StopCharge can
        // restore the unscaled speed.
        _startArmor = Armor;
        _startConstantDownSpeed = ConstantDownSpeed;
        _audioSource = GetComponent<AudioSource>();
        movingStartSettings();
        preinitParametrs();
        // Sound is all-or-nothing: full volume if the stored noise volume is positive, otherwise
        // muted.
        _audioSource.volume = PrefabController.GetNoislyVolume() > 0 ? 1 : 0;
        Charge();
    }

    private void preinitParametrs()
    {
        // The health bar is the first Image under the first child Canvas found.
        _imageHealthBar = GetComponentInChildren<Canvas>().gameObject.GetComponentInChildren<Image>();
        // Health and the health-bar reference value are scaled; e.g. Health 10 at
        // MonstersHpPercent = 50 gives 5, and the bar starts full.
        Health = (int)(Health * ((float)LevelSettings.MonstersHpPercent / 100));
        _startHealth = Health;
        // Money uses the same percent scaling, e.g. 4 at MonstersMoneyPercent 150 gives 6.
        Money = (int)(Money * ((float)LevelSettings.MonstersMoneyPercent / 100));
    }

    public void TakeDamage(int damage)
    {
        if (!InGame())
        {
            return;
        }
        // A dying enemy (its collider is off) takes no more damage, so its death runs once.
        if (damage <= 0 || !GetComponent<CircleCollider2D>().enabled)
        {
            return;
        }
        // Integer armor cut: damage 10 with Armor 30 becomes 10 - 3 = 7, and Armor -50 makes it
        // 15.
        damage -= (int)(damage * ((float)Armor / 100));

        Health -= damage;
        if (_imageHealthBar != null)
        {
            // E.g. Health 3 of a starting 10 gives a fill of 0.3.
            _imageHealthBar.fillAmount = (float)Health / _startHealth;
        }
        if (Health <= 0)
        {
            _audioSource.clip = DeathSound;
            if (PrefabController.GetNoislyVolume() > 0)
            {
                _audioSource.Play();
            }
            // The body stops and its collider is disabled, so TakeDamage returns early from now
            // on; the object lingers 1.5 s, during which the death sound and the animator's Health
            // parameter can play out.
            ConstantDownSpeed = 0;
            SideRandomMove = 0;
            _animator.speed = 1;
            SetVelocity();
            GetComponent<CircleCollider2D>().enabled = false;
            if (GameManager.singleton != null)
            {
                // Counts enemies still alive; this one already has Health <= 0, so zero means it
                // was the last one and the level is won.
                int counter = 0;
                var enemys = FindObjectsOfType<Enemy>();
                foreach (Enemy enemy in enemys)
                {
                    if (enemy.Health > 0)
                    {
                        counter++;
                    }
                }
                GameManager.singleton.IncrementCurrentMoney(Money);
                if (counter == 0)
                {
                    GameManager.singleton.Win();
                }
                // Zeroing Money keeps this reward from being counted again.
                Money = 0;
            }
            Destroy(gameObject, 1.5f);
        }
        // The animator receives the new Health on every hit that gets through, not only on death.
        _animator.SetInteger("Health", Health);
    }

    /// <summary>
    /// Builds a template object, clones it, destroys the template and attaches the clone to the
    /// enemy; the 1/15 scale offsets the character size of 15.
    /// </summary>
    private void CreateText(string textContent)
    {
        GameObject newText = new GameObject("text_" + name + "_damage");
        newText.AddComponent<TextMesh>();
        TextFlyController textController = newText.AddComponent<TextFlyController>();
        textController.Text = string.Empty + textContent;
        textController.TextColor = Color.red;
        newText.GetComponent<TextMesh>().characterSize = 15;
        textController.MoveVector = new Vector3(0, 1, 0);
        var flyingText = Instantiate(newText);
        Destroy(newText);
        flyingText.transform.parent = transform;
        flyingText.transform.localScale = Vector3.one / 15;
        flyingText.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Resistance shortens the freeze: duration 2 at FreezeResistant 50 gives 1 s, 100 gives 0 and
    /// no freeze, -100 gives 4, and anything over 5 s is capped.
    /// </summary>
    public IEnumerator Freeze(float duration = 1)
    {
        duration -= duration * FreezeResistant / 100;
        if (duration > 0)
        {
            if (duration > 5) { duration = 5; }
            EditFreeze(true);
            // Both this Invoke and the end of the wait unfreeze; the Invoke runs on the frozen
            // enemy itself, so it still ends the freeze if the coroutine's host (the enemy that
            // ran FreezeArea) is destroyed first.
            Invoke("EditFreezeFalse", duration);
            yield return new WaitForSeconds(duration);
            // A destroyed Unity object compares equal to null, so this guards against the enemy
            // dying during the wait.
            if (this != null)
            {
                EditFreeze(false);
            }
        }
    }

    void EditFreeze(bool value)
    {
        _freeze = value;
        if (_freeze)
        {
            // FreezeAll pins the body whatever its velocity; unfreezing clears the constraints and
            // reapplies velocity from the current fields.
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            _animator.speed = 0;
            GetComponent<SpriteRenderer>().color = new Color(0, 191f / 255, 1);
        }
        else
        {
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            _animator.speed = 1;
            GetComponent<SpriteRenderer>().color = Color.white;
            SetVelocity();
        }
    }
    void EditFreezeFalse()
    {
        if (this != null)
        {
            EditFreeze(false);
        }
    }

    /// <summary>
    /// slowly multiplies down speed and animation speed together, e.g. 0.5 halves both; the poison
    /// then deals damage every 0.1 s for up to 5 s, about ten ticks per second of duration.
    /// </summary>
    public IEnumerator Poison(float duration = 1, int damage = 0, float slowly = 0)
    {
        duration -= duration * PoisonResistant / 100;
        ConstantDownSpeed *= slowly;
        SetVelocity();
        _animator.speed *= slowly;
        if (duration > 0)
        {
            if (duration > 5) { duration = 5; }
            for (float i = 0; i < duration; i += 0.1f)
            {
                if (this != null)
                {
                    GetComponent<SpriteRenderer>().color = Color.green;
                    damage -= (int)(damage * ((float)PoisonResistant / 100));
                    TakeDamage(damage);
                    yield return new WaitForSeconds(0.1f);
                }
            }
            Invoke("EditPoisonFalse", duration);
            if (this != null)
            {
                EditPoisonFalse();
            }
        }
    }

    /// <summary>
    /// Ends poison by restoring animator speed, down speed and color; while frozen the color and
    /// velocity are left for EditFreeze(false) to reset.
    /// </summary>
    void EditPoisonFalse()
    {
        _animator.speed = 1;
        // An enemy stopped at the wall, dying or walking to a bridge keeps its zero down speed.
        if (ConstantDownSpeed != 0)
        {
            ConstantDownSpeed = _startConstantDownSpeed;
        }
        if (!_freeze)
        {
            GetComponent<SpriteRenderer>().color = Color.white;
            SetVelocity();
        }
    }

    /// <summary>
    /// Chain lightning marks this enemy's position on the line renderer and redirects the same
    /// shell toward the first other living enemy that FindObjectsOfType returns, which need not be
    /// the nearest.
    /// </summary>
    public void LightMinions(ShellController shellController, int minions, int damage, float percent)
    {
        _animator.SetBool("Light", true);
        Invoke("ClearLightAnim", 0.8f);
        Invoke("ClearLightLines", 1.2f);
        var uiLineRenderer = FindObjectOfType<UILineRenderer>();
        uiLineRenderer.AddPosition(transform.position);
        var enemys = FindObjectsOfType<Enemy>();
        foreach (Enemy enemy in enemys)
        {
            if (enemy.Health < 1 || enemy == this) {continue;}
            Vector2 moveDirection = (enemy.gameObject.transform.position - transform.position);
            // Each chain jump uses up one of the shell's remaining jumps and scales its damage by
            // percent. The shell is then aimed at the first other living enemy found.
            shellController.GetComponent<ShellSettings>().LightMinionsDamageCount--;
            if (shellController.GetComponent<ShellSettings>().LightMinionsDamageCount <= 0)
            {
                // Once no jumps remain, the line is cleared shortly after, and collisionShell
                // destroys the shell on its next hit.
                Invoke("ClearLightLines", 0.08f);
            }
            // E.g. Damage 10 with percent 0.5 hits the next enemy for 5.
            shellController.GetComponent<ShellSettings>().Damage *= percent;
            shellController.GetComponent<Rigidbody2D>().velocity = moveDirection.normalized * shellController.ShootSpeed;
            break;
        }
    }

    void ClearLightAnim()
    {
        _animator.SetBool("Light", false);
    }

    /// <summary>
    /// Finds the renderer by the object name LightRender, clears it, then ends the Light animation.
    /// </summary>
    void ClearLightLines()
    {
        GameObject.Find("LightRender").GetComponent<UILineRenderer>().Clear(1);
        ClearLightAnim();
    }



    /// <summary>
    /// The sound plays only for a real area; area 0 finds no targets because a distance is never
    /// below zero. Every enemy in range, this one included, is frozen through coroutines started on
    /// this enemy.
    /// </summary>
    public void FreezeArea(float area, float duration)
    {
        if (area > 0)
        {
            _audioSource.clip = IceBodySound;
            _audioSource.Play();
        }
        // The counter starts at 1, so the stack achievement needs one fewer enemy in range than
        // CountForFreezeStackEnemy.
        int counter = 1;
        var monsters = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var item in monsters)
        {
            if ((Vector3.Distance(item.transform.position, this.transform.position) < area) && item.GetComponent<Enemy>() != null)
            {
                counter++;
                StartCoroutine(item.GetComponent<Enemy>().Freeze(duration));
            }
        }
        if (counter >= LevelSettings.CountForFreezeStackEnemy)
        {
            GameManager.singleton.AchivmentFreezeEnemyOnStack = true;
        }
    }

    /// <summary>
    /// Same search and counting as FreezeArea, applying Poison with the given damage and slowdown
    /// to each enemy in range.
    /// </summary>
    public void PoisonArea(float area, float duration, int damage, float slowly)
    {
        if (area > 0)
        {
            _audioSource.clip = PoisonBodySound;
            _audioSource.Play();
        }
        int counter = 1;
        var monsters = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var item in monsters)
        {
            if ((Vector3.Distance(item.transform.position, this.transform.position) < area) && item.GetComponent<Enemy>() != null)
            {
                counter++;
                StartCoroutine(item.GetComponent<Enemy>().Poison(duration, damage, slowly));
            }
        }
        if (counter >= LevelSettings.CountForPoisonStackEnemy)
        {
            GameManager.singleton.AchivmentPoisonEnemyOnStack = true;
        }
    }

    /// <summary>
    /// Damages each enemy in range, this one included when area &gt; 0, through TakeDamage and its
    /// armor cut; the counter works as in FreezeArea.
    /// </summary>
    public void DamageArea(float area, int damage)
    {
        int counter = 1;
        var monsters = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var item in monsters)
        {
            if ((Vector3.Distance(item.transform.position, this.transform.position) < area) && item.GetComponent<Enemy>() != null)
            {
                counter++;
                item.GetComponent<Enemy>().TakeDamage(damage);
            }
        }
        if (counter >= LevelSettings.CountForDamageStackEnemy)
        {
            GameManager.singleton.AchivmentDamageEnemyOnStack = true;
        }
    }
    #region Collider and EnemySpawn methods
    /// <summary>
    /// Routes trigger contacts by the other object's tag; other tags are ignored.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        switch (collision.gameObject.tag)
        {
            case "Shell": collisionShell(collision); break;
            case "Wall": collisionWall(collision); break;
            case "Wate": collisionWate(collision); break;
            case "Bridge": collisionBridge(collision); break;
        }
    }

    /// <summary>
    /// Reaching the wall stops the enemy, turns off teleporting and starts the attack loop, whose
    /// first hit comes after 0.5 s.
    /// </summary>
    private void collisionWall(Collider2D collision)
    {
        Invoke("InvokeDamageForWall", 0.5f);
        Teleportation = false;
        _animator.SetBool("Attack", true);
        ConstantDownSpeed = 0;
        SideRandomMove = 0;
        SetVelocity();
    }

    /// <summary>
    /// Disables the shell at once so it cannot hit again, then either plays its Burst animation
    /// (tripled in size unless its name contains Simple) or removes it; either way it is gone
    /// within 0.8 s.
    /// </summary>
    private void DestroyShell(GameObject collision)
    {
        collision.GetComponent<ShellSettings>().Damage = 0;
        collision.GetComponent<CircleCollider2D>().enabled = false;
        collision.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        if (collision.GetComponent<Animator>() != null)
        {
            collision.transform.localRotation = new Quaternion(0, 0, 0, 1);
            collision.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            collision.GetComponent<Animator>().SetBool("Burst", true);
            if (!collision.name.Contains("Simple"))
            {
                collision.transform.localScale = collision.transform.localScale * 3;
            }
        }
        else
        {
            Destroy(collision.gameObject);
        }
        Destroy(collision.gameObject, 0.8f);
    }

    private void collisionShell(Collider2D collision)
    {
        // Immunity is on during a teleport, so shells are used up without effect.
        if (Immunity)
        {
            DestroyShell(collision.gameObject);
            return;
        }

        ShellSettings shellSettings = collision.gameObject.GetComponent<ShellSettings>();
        if (shellSettings.LightMinionsDamageCount > 0)
        {
            _animator.SetBool("Light", true);
        }
        // A shell applies every effect it carries; effects with zero area reach no one.
        TakeDamage((int)shellSettings.Damage);
        FreezeArea(shellSettings.FreezeAreaSize, shellSettings.FreezeAreaDuration);

        if (collision.name.Contains("ShellFireball"))
        {
            _audioSource.clip = FireBodySound;
            _audioSource.Play();
        }
        if (collision.name.Contains("ShellSimple"))
        {
            _audioSource.clip = SimpleBodySound;
            _audioSource.Play();
        }

        DamageArea(shellSettings.DamageAreaSize, (int)shellSettings.DamageAreaValue);
        PoisonArea(shellSettings.PoisonAreaSize, shellSettings.PoisonAreaDuration, (int)shellSettings.PoisonAreaDamage, shellSettings.PoisonAreaSlowly);
        // A shell with chain jumps left survives the hit so that LightMinions can send it on.
        if (shellSettings.LightMinionsDamageCount <= 0)
        {
            DestroyShell(collision.gameObject);
        }
        var shellController = collision.GetComponent<ShellController>();

        if (shellSettings.LightMinionsDamageCount > 0)
        {
            LightMinions(shellController, shellSettings.LightMinionsDamageCount, (int)shellSettings.Damage, shellSettings.LightMinionDamagePercent);
        }
    }

    /// <summary>
    /// On water the enemy turns sideways toward the nearest active Bridge at the speed it was
    /// falling; e.g. a down speed of -0.5 with the bridge to the left gives SideRandomMove -0.5.
    /// With no active bridge, leftOrRight stays 1 and it heads right.
    /// </summary>
    private void collisionWate(Collider2D collision)
    {
        if (GoToBrige) { return; }
        float dist = 10000;
        Vector3 distVector = Vector3.zero;
        int leftOrRight = 1;
        var bridges = GameObject.FindGameObjectsWithTag("Bridge");
        foreach (var item in bridges)
        {
            if (!item.activeSelf)
            {
                continue;
            }
            float distance = Vector3.Distance(transform.position, item.transform.position);
            if (distance < dist)
            {
                dist = distance;
                distVector = item.transform.position - transform.position;
                if (distVector.x > 0)
                {
                    leftOrRight = 1;
                }
                else
                {
                    leftOrRight = -1;
                }
            }
        }
        GoToBrige = true;
        Teleportation = false;
        RandomSide = false;
        SideRandomMove = -ConstantDownSpeed * leftOrRight;
        ConstantDownSpeed = 0;
        SetVelocity();
    }

    /// <summary>
    /// Only enemies that came from water (GoToBrige already set) schedule GoToWall, after a random
    /// 0 to 0.7 s, since Random.Range(0, 8) on ints excludes 8.
    /// </summary>
    private void collisionBridge(Collider2D collision)
    {
        if (GoToBrige)
        {
            Invoke("GoToWall", Random.Range(0, 8) / 10f);
        }
        Teleportation = false;
        RandomSide = false;
        GoToBrige = true;
    }

    /// <summary>
    /// Turns the sideways speed back into a downward speed of the same size, e.g. SideRandomMove
    /// 0.5 gives ConstantDownSpeed -0.5.
    /// </summary>
    private void GoToWall()
    {
        ConstantDownSpeed = -System.Math.Abs(SideRandomMove);
        SideRandomMove = 0;
        SetVelocity();
    }

    /// <summary>
    /// Attack loop started by collisionWall: every 0.5 s, while running, not frozen and alive, it
    /// plays the attack sound and takes Damage from the player's health; while frozen or paused it
    /// only reschedules.
    /// </summary>
    private void InvokeDamageForWall()
    {
        if (InGame() && !_freeze && Health >= 1)
        {
            if (GameManager.singleton != null)
            {
                _audioSource.clip = AttackSound;
                _audioSource.Play();
                _audioSource.volume = PrefabController.GetNoislyVolume() > 0 ? 1 : 0;
                GameManager.singleton.DecrementCurrentHealth(Damage);
            }
            else
            {
                _audioSource.clip = AttackSound;
                _audioSource.Play();
                Health = Health / 10;
                // Without a GameManager the enemy kills itself: the damage is raised by Armor so
                // that after TakeDamage's armor cut it is still about _startHealth; e.g. 10 at
                // Armor 20 becomes 12, cut back to 10.
                TakeDamage(_startHealth + (int)(_startHealth * ((float)Armor / 100)));
                return;
            }
        }
        Invoke("InvokeDamageForWall", 0.5f);
    }

    #endregion
    #endregion
}


#region EnemySpawner

/// <summary>
/// Singleton that spawns enemies on a timer and tracks the gold their scaled Money adds up to,
/// which drives spawn events and stops spawning past the win amount.
/// </summary>
public class EnemySpawner : MonoBehaviour, IPauseable
{
    #region Variables
    #region Singlethon
    /// <summary>
    /// Enemy teleports read LeftX and RightX through this.
    /// </summary>
    public static EnemySpawner Singleton = null;
    #endregion

    #region Prefabs
    /// <summary>
    /// Spawn uses this in place of the enemy at list index 1 about half the time; it is not in
    /// SpawningEnemies.
    /// </summary>
    public SpawningEnemy IceSkeletonPrefab;
    #endregion

    public GameObject ParentForEnemy;
    [Header("Panel for show new enemy")]
    public GameObject NewEnemyPanel;
    /// <summary>
    /// Running total of the scaled Money of every spawned enemy; it is compared against event
    /// thresholds and MoneyForWin.
    /// </summary>
    private int SpawningGold = 0;

    #region Spawn field
    [Header("Area spawn settings")]
    public float LeftX = -5f;
    public float RightX = 5f;
    #endregion

    #region Spawn settings
    [Header("Spawn settings")]
    public float TimeForSpawn = 5f;
    [Space(10)]
    [Header("Spawn events")]
    [Header("Events")]
    public List<SpawningEvent> SpawningEvents;
    [Header("Upgrade events")]
    public List<UpSpawningEvent> UpSpawningEvents;        
    [Header("Spawn enemys")]
    public List<SpawningEnemy> SpawningEnemies;
    #endregion

    /// <summary>
    /// Separate from the Enemy flag; both are set through their own IPauseable methods.
    /// </summary>
    private static bool _pause;
    #endregion

    #region StructsClass
    [System.Serializable]
    public class SpawningEvent
    {
        /// <summary>
        /// Index into SpawningEnemies of the enemy spawned Count times when gold reaches
        /// MoneyForEvents.
        /// </summary>
        public int IndexInSpawning = 0; //index enemy in spawning
        public float MoneyForEvents = 50; //money for event's
        public bool Submited = false;
        public int Count = 1;
    }
    [System.Serializable]
    public class UpSpawningEvent
    {
        public float MoneyForEvents = 50; //money for event's
        public bool Submited = false;
        /// <summary>
        /// Weight added to the enemy at the same list index before all weights are renormalized.
        /// </summary>
        public List<int> UpSpawning = new List<int>();
    }

    [System.Serializable]
    public class SpawningEnemy
    {
        public GameObject EnemyPrefab;
        [Range(0, 100)]
        public float ProbabilityWeight = 0.5f;
    }
    #endregion
    #region public void Awake()
    /// <summary>
    /// A second spawner removes only its own component and leaves its GameObject.
    /// </summary>
    public void Awake()
    {
        if (Singleton == null)
        {
            Singleton = this;
        }
        else if (Singleton != this)
        {
            Destroy(this);
        }
    }
    #endregion

    #region EventsMethod
    #region SubmitSpawnEvent
    public void SubmitSpawnEvent(SpawningEvent spawningEvent)
    {
        if (spawningEvent.Submited)
        {
            return;
        }
        // Marked before spawning because SpawnEnemy calls CheckAllEvents again; setting it first
        // keeps this event from firing again inside that nested check.
        spawningEvent.Submited = true;
        for (int i = 0; i < spawningEvent.Count; i++)
        {
            SpawnEnemy(SpawningEnemies[spawningEvent.IndexInSpawning]);
        }
    }
    #endregion

    #region SubmitUpSpawnEvent
    public void SubmitUpSpawnEvent(UpSpawningEvent spawningEvent)
    {
        if (spawningEvent.Submited)
        {
            return;
        }
        // E.g. weights 50 and 50 with UpSpawning [0, 100] become 50 and 150, then 25 and 75.
        for (int i = 0; i < spawningEvent.UpSpawning.Count; i++)
        {
            SpawningEnemies[i].ProbabilityWeight += spawningEvent.UpSpawning[i];
        }
        NormalProbability();
        spawningEvent.Submited = true;
    }
    #endregion

    #region CheckAllEvents
    /// <summary>
    /// Events are checked in list order against the running total, and Submited lets each fire at
    /// most once.
    /// </summary>
    public void CheckAllEvents(int gold)
    {
        foreach (SpawningEvent spawningEvent in SpawningEvents)
        {
            if (gold >= spawningEvent.MoneyForEvents)
            {
                SubmitSpawnEvent(spawningEvent);
            }
        }
        foreach (UpSpawningEvent upSpawnEvent in UpSpawningEvents)
        {                
            if (gold >= upSpawnEvent.MoneyForEvents)
            {
                SubmitUpSpawnEvent(upSpawnEvent);
            }
        }
    }
    #endregion

    #region Normal probability
    public void NormalProbability()
    {
        float sumAllWeight = 0f;
        foreach (SpawningEnemy spawnEnemy in SpawningEnemies)
        {
            sumAllWeight += spawnEnemy.ProbabilityWeight;
        }
        // Scales the weights to sum 100, e.g. 1 and 3 give coef 25 and weights 25 and 75.
        float coef = 100 / sumAllWeight;
        foreach (SpawningEnemy spawnEnemy in SpawningEnemies)
        {
            spawnEnemy.ProbabilityWeight *= coef;
        }
    }
    #endregion

    #endregion


    #region Invoke spawning
    private void Start()
    {
        // Weights are normalized before the first roll, and the first spawn comes after
        // TimeForSpawn seconds.
        NormalProbability();
        OnPlayGame(); //Set spawn true
        Invoke("Spawn", TimeForSpawn);
    }

    public void Spawn()
    {
        // Rescheduling first keeps the loop alive through pauses and the early return below.
        Invoke("Spawn", TimeForSpawn);
        if (InGame())
        {
            // An integer roll from 0 to 100 is checked against running sums; with weights 60 and
            // 40, rolls 0-59 pick the first and 60-99 the second.
            int probability = Random.Range(0, 101);
            SpawningEnemy selectedEnemy = null;
            float sum = 0;
            foreach (SpawningEnemy enemy in SpawningEnemies)
            {
                sum += enemy.ProbabilityWeight;
                if (probability < sum)
                {
                    selectedEnemy = enemy;
                    if (SpawningEnemies.IndexOf(enemy) == 1)
                    {
                        probability = Random.Range(0, 101);
                        if (probability > 50)
                        {
                            selectedEnemy = IceSkeletonPrefab;
                        }
                    }
                    SpawnEnemy(selectedEnemy);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Half a second after a spawn, the first time an enemy's list index is seen, it records the
    /// index in the book, shows the new-enemy panel and pauses the game.
    /// </summary>
    private IEnumerator WorkWhitEnemyBook(SpawningEnemy enemy)
    {
        yield return new WaitForSeconds(0.5f);
        int enemyIdInList = SpawningEnemies.IndexOf(enemy);
        if (!PrefabController.EnemyInBook(enemyIdInList))
        {
            PrefabController.AddEnemyInBook(enemyIdInList);
            if (NewEnemyPanel != null)
            {
                GameManager.singleton.Pause();
                NewEnemyPanel.GetComponent<NewEnemyPanelShowing>().Show(enemy.EnemyPrefab.gameObject.GetComponent<Enemy>());
                PanelsManager.Singlethon.Show(NewEnemyPanel);
                GameManager.singleton.Pause();                    
            }
        }
        yield break;
    }

    private void SpawnEnemy(SpawningEnemy enemy)
    {
        // Once the scaled gold of spawned enemies exceeds the win amount, no more enemies are
        // created.
        if(GameManager.singleton!=null && SpawningGold > GameManager.singleton.MoneyForWin)
        {
            return;
        }
        GameObject newEnemy = Instantiate(enemy.EnemyPrefab);
        newEnemy.transform.parent = ParentForEnemy.transform;
        newEnemy.transform.localScale = enemy.EnemyPrefab.transform.localScale;
        // The spawn x is random between LeftX and RightX in ParentForEnemy's local space, at local
        // y 0.
        newEnemy.transform.localPosition = new Vector3(Random.Range(LeftX, RightX), 0, 0);
        if (InGame())
        {
            // Start has not run yet on the new enemy, so this only clears the shared Enemy pause
            // flag.
            newEnemy.GetComponent<Enemy>().OnPlayGame();
        }
        // Money is still the prefab value here, before the new enemy's Start scales it, so the
        // same percent is applied to match.
        SpawningGold += (int)(newEnemy.GetComponent<Enemy>().Money * ((float)LevelSettings.MonstersMoneyPercent / 100));
        CheckAllEvents(SpawningGold);
        if (GameManager.singleton != null)
        {
            StartCoroutine(WorkWhitEnemyBook(enemy));
        }
    }
    #endregion

    #region IPause methods

    public bool InGame()
    {
        return !_pause;
    }

    public void OnPauseGame()
    {
        _pause = true;
    }

    public void OnLoseGame()
    {
        _pause = true;
    }

    public void OnWinGame()
    {
        _pause = true;
    }

    public void OnPlayGame()
    {
        _pause = false;
    }
    #endregion
}
#endregion
