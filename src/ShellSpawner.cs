/*
 * Lets the player pick, spawn and launch shells, and tracks how many special shells of four kinds
 * remain and how they refill over time. Update turns a held press inside a fixed world-space box
 * into InputForSpawnSimple, which spawns a shell through the three-argument Spawn and keeps it as
 * CurrentShell for dragging. The other Input methods do the same for special prefabs after
 * checking their count and mana. ClickForSpawn and the Activate methods use _webSpawnShell as the
 * selected type and launch through the four-argument Spawn, which also charges mana.
 * DecrementShell lowers counts, FixedUpdate refills them, and the IPauseable methods gate spawning
 * and refilling through _pause.
 */
using Assets.Scripts.Core.InternalControllers;
using Assets.Scripts.WizzardSwipeEngine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class for control the shell of player, spawn shell, shot, etc...
/// </summary>
public class ShellSpawner : MonoBehaviour,IPauseable {
    /// <summary>
    /// Set by the first instance to run Awake; a later instance removes its own component and
    /// leaves this reference unchanged.
    /// </summary>
    public static ShellSpawner Singleton = null;

    #region Spell Prefabs
    /// <summary>
    /// Each prefab must carry ShellSettings, read for Mana and TimeForRestore, and ShellController,
    /// which drags or shoots the spawned copy.
    /// </summary>
    public GameObject ShellForSpawnSimple;
    public GameObject ShellForSpawnFreeze;
    public GameObject ShellForSpawnFireball;
    public GameObject ShellForSpawnPoison;
    public GameObject ShellForSpawnLight;
    #endregion

    /// <summary>
    /// Static, so one value is shared by every instance; preinitParametrs sets it to true, after
    /// which the Activate methods and ClickForSpawn return at once while the Input methods go
    /// ahead.
    /// </summary>
    private static bool _isMobile;
    #region Private helps variables

    /// <summary>
    /// Shell type chosen by an Activate method and consumed by ClickForSpawn, which resets it to
    /// SHELL after each spawn; an Activate method only accepts a new choice while it is SHELL, and
    /// ColorForCircle keeps the fly animations on while it is not.
    /// </summary>
    private CONSTANTS.CHARACTERISTICS _webSpawnShell = CONSTANTS.CHARACTERISTICS.SHELL;
    #endregion

    #region Shell spawn settings
    [Header("Shell spawning settings")]
    /// <summary>
    /// Start size of shell , after full charging she have our size
    /// </summary>
    public Vector3 StartScale = Vector3.one;

    /// <summary>
    /// Parent for shell, for navigation in hierarhy
    /// </summary>
    [Header("Shell spawn refs")]
    public GameObject ParentForShell;
    /// <summary>
    /// Ref to current shell
    /// </summary>
    public GameObject CurrentShell;

    /// <summary>
    /// Last spawned shell
    /// </summary>
    private CONSTANTS.CHARACTERISTICS _characteristicsLast = CONSTANTS.CHARACTERISTICS.SHELL;
    #endregion

    #region Over ball controll

    #region Circle

    /// <summary>
    /// Sprite renderer for circle. By the colour we can know about special balls
    /// </summary>
    [Header("Circle renderer")]
    public SpriteRenderer CircleRenderer;
    /// <summary>
    /// The same sprite renderer
    /// </summary>
    public SpriteRenderer CircleRendererBold;
    #endregion

    #region Animators
    [Header("Ref to player animator")]
    /// <summary>
    /// For animation
    /// </summary>
    public Animator PlayerAnimator;
    /// <summary>
    /// Effect animator
    /// </summary>
    public Animator LineEffectAnimator;
    #endregion
    #endregion

    #region Sounds
    /// <summary>
    /// Fetched from this GameObject in preinitParametrs; its volume is set to 1 or 0 there and
    /// again on each Spawn.
    /// </summary>
    AudioSource _audioSource;
    /// <summary>
    /// Plain clips play in DecrementShell when a shell is charged to its count, while the Take
    /// clips play when a shell is selected or spawned.
    /// </summary>
    public AudioClip FireBallSound;
    public AudioClip FreezeBallSound;
    public AudioClip LightBallSound;
    public AudioClip PoisonBallSound;
    public AudioClip SimpleBallSound;

    public AudioClip FireBallSoundTake;
    public AudioClip FreezeBallSoundTake;
    public AudioClip LightBallSoundTake;
    public AudioClip PoisonBallSoundTake;
    public AudioClip SimpleBallSoundTake;
    #endregion

    #region SpecialShells

    #region Freeze
    /// <summary>
    /// Max freeze shells
    /// </summary>
    [Range(0, 9)]
    public int MaxFreeze = 1;

    /// <summary>
    /// Current freeze shells
    /// </summary>
    public int CurrentFreeze = 1;
    
    /// <summary>
    /// The text shows CurrentFreeze, and the image fill shows refill progress from 0 to 1.
    /// </summary>
    public Text TextViewForCurrentFreeze;
    public Image ImageForFreezeCoolDown;
    /// <summary>
    /// Restore freeze time
    /// </summary>
    public float TimeForFreeze = 3f;
    /// <summary>
    /// Seconds gathered toward the next freeze refill; UpdateShells grows it only while
    /// CurrentFreeze is below MaxFreeze and resets it to 0 on each refill.
    /// </summary>
    private float _currentTimeFreeze = 0f;
    public GameObject FreezeObject;
    #endregion

    #region Fireball
    /// <summary>
    /// Max fireball shells
    /// </summary>
    [Range(0, 9)]
    public int MaxFireBall = 1;

    /// <summary>
    /// Current fireball shells
    /// </summary>
    public int CurrentFireBall = 1;
    public Text TextViewForCurrentFireBall;
    public Image ImageForFireballsCoolDown;
    /// <summary>
    /// Restore fireball time
    /// </summary>
    public float TimeForFireball = 5f;
    /// <summary>
    /// Fireball refill timer, handled the same way as the freeze timer.
    /// </summary>
    private float _currentTimeForFireball = 0f;
    public GameObject FireballObject;
    #endregion

    #region Poison
    /// <summary>
    /// Max posion shells
    /// </summary>
    [Range(0, 9)]
    public int MaxPoison = 1;

    /// <summary>
    /// Current poison shells
    /// </summary>
    public int CurrentPoison = 1;

    public Text TextViewForCurrentPoison;
    public Image ImageForPoisonCoolDown;
    /// <summary>
    /// Restore poison time
    /// </summary>
    public float TimeForPoison = 7f;
    /// <summary>
    /// Poison refill timer, handled the same way as the freeze timer.
    /// </summary>
    private float _currentTimeForPoison = 0f;
    public GameObject PoisonObject;
    #endregion

    #region Light
    /// <summary>
    /// Max light shells
    /// </summary>
    [Range(0, 9)]
    public int MaxLight = 1;

    /// <summary>
    /// Current light shells
    /// </summary>
    public int CurrentLight = 1;
    public Text TextViewForCurrentLight;
    public Image ImageForLightCoolDown;
    /// <summary>
    /// Restore light time
    /// </summary>
    public float TimeForLight = 10f;
    /// <summary>
    /// Light refill timer, handled the same way as the freeze timer.
    /// </summary>
    private float _currentTimeForLight = 0f;
    public GameObject LightObject;
    #endregion

    #endregion
    /// <summary>
    /// Instance flag set by the pause, lose and win callbacks and cleared by OnPlayGame; both Spawn
    /// overloads, Update and FixedUpdate check it.
    /// </summary>
    bool _pause = false;

    /// <summary>
    /// Awake method, for singleton pattern and hide special shells that are not available
    /// </summary>
    public void Awake() {
        // The first instance claims Singleton; Destroy(this) on a later one removes only this
        // component, not its GameObject.
        if (ShellSpawner.Singleton == null) {
            ShellSpawner.Singleton = this;
        } else {
            if (!ShellSpawner.Singleton.Equals(this)) {
                Destroy(this);
            }
        }
        // Types with a maximum of 0 are hidden by zero scale and an empty cooldown fill; Start
        // only activates objects whose maximum is above 0, and UpdateShells repeats this hiding
        // every step.
        if (MaxLight == 0) {
            ImageForLightCoolDown.fillAmount = 0;
			LightObject.transform.localScale = new Vector3(0, 0, 0);
        }
        if (MaxFireBall == 0) {
            ImageForFireballsCoolDown.fillAmount = 0;
			FireballObject.transform.localScale = new Vector3(0, 0, 0);
        }
        if (MaxFreeze == 0) {
            ImageForFreezeCoolDown.fillAmount = 0;
			FreezeObject.transform.localScale = new Vector3(0, 0, 0);
        }
        if (MaxPoison == 0) {
            ImageForPoisonCoolDown.fillAmount = 0;
			PoisonObject.transform.localScale = new Vector3(0, 0, 0);
        }
    }

    #region Activation methods for inspector
    /// <summary>
    /// Activate shell , set special shell for activation
    /// </summary>
    public void ActivateFireball() {
        // Returns at once whenever _isMobile is true, which preinitParametrs sets in Start.
        if (_isMobile)
            return;

        // A new special type is accepted only while none is selected, so a second call before
        // ClickForSpawn does nothing.
        if (this._webSpawnShell.Equals(CONSTANTS.CHARACTERISTICS.SHELL)) {
            if (this.CurrentFireBall <= 0)
                return;

            // TryToSpawn returns true when mana is short, so true means abort; mana is only
            // checked here and is charged later by the four-argument Spawn.
            if (this.TryToSpawn(ShellForSpawnFireball.GetComponent<ShellSettings>().Mana)) {
                Debug.Log("Not enough mana!");
                return;
            }
			// Sets the attack pose, plays the pick-up clip, records the choice and tints the
			// circle; because _webSpawnShell is no longer SHELL, ColorForCircle turns the fly
			// animations on.
			PlayerAnimator.SetBool("Attack", true);
            _audioSource.clip = FireBallSoundTake;
            _audioSource.Play();
            this._webSpawnShell = CONSTANTS.CHARACTERISTICS.FIREBALL;
            this.ColorForCircle(Color.red);
        }
    }
	/// <summary>
	/// Activate shell , set special shell for activation
	/// </summary>
	public void ActivateFreeze() {
        if (_isMobile)
            return;

        // Same selection rule as ActivateFireball: only while nothing else is selected and at
        // least one freeze shell is left.
        if (this._webSpawnShell.Equals(CONSTANTS.CHARACTERISTICS.SHELL)) {
            if (this.CurrentFreeze <= 0)
                return;

            if (this.TryToSpawn(ShellForSpawnFreeze.GetComponent<ShellSettings>().Mana)) {
                Debug.Log("Not enough mana!");
                return;
            }
			PlayerAnimator.SetBool("Attack",true);
            _audioSource.clip = FreezeBallSoundTake;
            _audioSource.Play();
            this._webSpawnShell = CONSTANTS.CHARACTERISTICS.FREEZE;
            // Blue tint marks freeze as the selected type until ClickForSpawn hides the circle.
            this.ColorForCircle(Color.blue);
        }
    }


	/// <summary>
	/// Activate shell , set special shell for activation
	/// </summary>
	public void ActivateLight()
    {
        if (_isMobile)
            return;

        // Same selection rule as ActivateFireball, for light shells.
        if (this._webSpawnShell.Equals( CONSTANTS.CHARACTERISTICS.SHELL))
        {
            if (this.CurrentLight <= 0)
                return;
            
            if (this.TryToSpawn(ShellForSpawnLight.GetComponent<ShellSettings>().Mana))
            {
                Debug.Log("Not enough mana!");
                return;
            }
			PlayerAnimator.SetBool("Attack", true);
            _audioSource.clip = LightBallSoundTake;
            _audioSource.Play();
            this._webSpawnShell = CONSTANTS.CHARACTERISTICS.LIGHT;
            // Cyan tint marks light as the selected type.
            this.ColorForCircle(Color.cyan);
        }
    }


	/// <summary>
	/// Activate shell , set special shell for activation
	/// </summary>
	public void ActivatePoison()
    {
        if (_isMobile)
            return;

        // Same selection rule as ActivateFireball, for poison shells.
        if (this._webSpawnShell.Equals(CONSTANTS.CHARACTERISTICS.SHELL))
        {
            if (this.CurrentPoison <= 0)
                return;

            if (this.TryToSpawn(ShellForSpawnPoison.GetComponent<ShellSettings>().Mana))
            {
                Debug.Log("Not enough mana!");
                return;
            }
			PlayerAnimator.SetBool("Attack", true);
            _audioSource.clip = PoisonBallSoundTake;
            _audioSource.Play();
            this._webSpawnShell = CONSTANTS.CHARACTERISTICS.POISON;
            // Green tint marks poison as the selected type.
            this.ColorForCircle(Color.green);
        }
    }
    #endregion

    #region Controll methods
    /// <summary>
    /// Spawn shell
    /// </summary>
    /// <param name="positionForSpawn"> position for spawn shell (it isn't guarantee that position for spawn will set)</param>
    /// <param name="prefab">prefab with shell</param>
    public void Spawn(Vector3 positionForSpawn, GameObject prefab, int upgradeLevel, Vector3 targetForShoot) {
        // While paused nothing is spawned and no mana is charged.
        if (_pause)
            return;
        // Volume is all or nothing: 1 when the stored noise volume is above 0, otherwise 0.
        _audioSource.volume = PrefabController.GetNoislyVolume() > 0 ? 1 : 0;
        GameObject newObj = Instantiate(prefab);
        newObj.transform.position = positionForSpawn;
        // Assigning the parent keeps the world position set above; StartScale is then applied as
        // local scale under ParentForShell.
        newObj.transform.parent = this.ParentForShell.transform;
        newObj.transform.localScale = this.StartScale;
        // The upgrade level comes from the caller, so one prefab serves every level.
        newObj.GetComponent<ShellSettings>().Upgrade(upgradeLevel);
        // This overload launches toward the target at once, unlike the three-argument one that
        // keeps the shell in CurrentShell for dragging.
        newObj.GetComponent<ShellController>().ShootToPoint(targetForShoot);
        // Mana is charged from the spawned shell's own ShellSettings, after Upgrade has run on it.
        DecrementManaForSpell(newObj);
    }

    /// <summary>
    /// Lowers the stored mana by the shell's Mana cost and asks GameManager to refresh its display;
    /// the shell must carry ShellSettings.
    /// </summary>
    public void DecrementManaForSpell(GameObject shell)
    {
        PrefabController.DecrementCurrentMana(shell.GetComponent<ShellSettings>().Mana);
        GameManager.singleton.UpdateMana();     
    }


    /// <summary>
    /// Launches the selected type from two units below this object toward the mouse's world point,
    /// then clears the selection.
    /// </summary>
    public void ClickForSpawn() {
        if (_isMobile)
            return;

        // Example: with this object at (0, 3, 0) the shell starts at (0, 1, 0).
        var position = this.transform.position - new Vector3(0f, 2f, 0f);
        GameObject currentPrefab = ShellForSpawnSimple;

        //Check current ball is simple or not
        if (_webSpawnShell.Equals(CONSTANTS.CHARACTERISTICS.SHELL)) {
            // Only a plain shell checks mana here; a special type was checked when an Activate
            // method selected it.
            if (this.TryToSpawn(ShellForSpawnSimple.GetComponent<ShellSettings>().Mana)) {
                Debug.Log("Not enough mana!");
                return;
            }
            _audioSource.clip = SimpleBallSoundTake;
            _audioSource.Play();
        }

        //Set specials variables
        if (!_webSpawnShell.Equals(CONSTANTS.CHARACTERISTICS.SHELL))
            DecrementCurrentSpecialShell();

        // Picks the prefab and pick-up clip by the selected type; SHELL keeps the plain prefab
        // chosen above.
        if (_webSpawnShell.Equals(CONSTANTS.CHARACTERISTICS.FIREBALL)) {
            _audioSource.clip = FireBallSoundTake;
            _audioSource.Play();
            currentPrefab = ShellForSpawnFireball;
        } else if (_webSpawnShell.Equals(CONSTANTS.CHARACTERISTICS.LIGHT)) {
            _audioSource.clip = LightBallSoundTake;
            _audioSource.Play();
            currentPrefab = ShellForSpawnLight;
        } else if (_webSpawnShell.Equals(CONSTANTS.CHARACTERISTICS.FREEZE)) {
            _audioSource.clip = FreezeBallSoundTake;
            _audioSource.Play();
            currentPrefab = ShellForSpawnFreeze;
        } else if (_webSpawnShell.Equals(CONSTANTS.CHARACTERISTICS.POISON))
        {
            _audioSource.clip = PoisonBallSoundTake;
            _audioSource.Play();
            currentPrefab = ShellForSpawnPoison;
        }

		// The upgrade level is looked up for the selected type, and GetPosition supplies the
		// mouse's world point as the target.
		Spawn(position, currentPrefab, PrefabController.GetCharacteristicsLevel(this._webSpawnShell), GetPosition());

        // Afterwards the launch sound and count are handled, cooldowns advance one extra step, the
        // circle is hidden and the selection returns to SHELL.
        this.DecrementShell(this._webSpawnShell);
        this.UpdateShells();
        this.StopCircleRendered();
        this._webSpawnShell = CONSTANTS.CHARACTERISTICS.SHELL;
        // Attack is raised now and cleared 0.05 seconds later by AttackStop; Invoke finds the
        // method by its name string, so renaming AttackStop needs this string changed too.
        PlayerAnimator.SetBool("Attack", true);
        Invoke("AttackStop", 0.05f);
    }
    /// <summary>
    /// Target of the Invoke in ClickForSpawn; clears only the Attack flag.
    /// </summary>
    private void AttackStop()
    {
        PlayerAnimator.SetBool("Attack", false);
    }

    /// <summary>
    /// Init parameters
    /// Set special shells visible
    /// </summary>
    void Start() {
        // preinitParametrs must run first: it fetches _audioSource and fills the counts and
        // restore times that later calls use.
        preinitParametrs();

        // Reveals only types whose maximum is above 0; Awake has already shrunk the zero-maximum
        // ones to zero scale.
        if (this.MaxLight > 0) {
			LightObject.gameObject.SetActive(true);
        }

        if (this.MaxFireBall > 0) {
            FireballObject.gameObject.SetActive(true);
        }

        if (this.MaxFreeze > 0) {
            FreezeObject.gameObject.SetActive(true);
        }

        if (this.MaxPoison > 0) {
            PoisonObject.gameObject.SetActive(true);
        }

		// Starts the player animator out of the attack pose.
		PlayerAnimator.SetBool("Attack", false);
    }

   /// <summary>
   /// Replaces the inspector restore times with each prefab's TimeForRestore, starts each count at
   /// the LevelSettings value rather than at its Max field, and writes each count to its text.
   /// </summary>
   private void preinitParametrs()
    {
       
        _isMobile = true;
        
        _audioSource = GetComponent<AudioSource>();

        TimeForFreeze = ShellForSpawnFreeze.GetComponent<ShellSettings>().TimeForRestore;
        TimeForPoison = ShellForSpawnPoison.GetComponent<ShellSettings>().TimeForRestore;
        TimeForFireball = ShellForSpawnFireball.GetComponent<ShellSettings>().TimeForRestore;
        TimeForLight = ShellForSpawnLight.GetComponent<ShellSettings>().TimeForRestore;

        // Example: if LevelSettings.MaxFireball is 0 while MaxFireBall is 1, the count starts at 0
        // and UpdateShells adds one after TimeForFireball seconds.
        CurrentFireBall = LevelSettings.MaxFireball;
        TextViewForCurrentFireBall.text = string.Empty + CurrentFireBall;
        CurrentFreeze = LevelSettings.MaxFreeze;
        TextViewForCurrentFreeze.text = string.Empty + CurrentFreeze;
        CurrentPoison = LevelSettings.MaxPoison;
        TextViewForCurrentPoison.text = string.Empty + CurrentPoison;
        CurrentLight = LevelSettings.MaxLight;
        TextViewForCurrentLight.text = string.Empty + CurrentLight;
		_audioSource.volume = PrefabController.GetNoislyVolume() > 0 ? 1 : 0;
    }

    /// <summary>
    /// Update shells parametrs after spawning
    /// </summary>
    void FixedUpdate() {
        // Refilling happens only while not paused, so cooldown timers stop during pause, win and
        // lose.
        if (this.InGame())
            this.UpdateShells();
    }
    /// <summary>
    /// Update spawn with simple shell if touch event is active
    /// </summary>
    public void Update() {
        // Runs every frame while the left button or a touch is held, so InputForSpawnSimple is
        // called repeatedly; its CurrentShell check keeps it to one held shell.
        if (Input.GetMouseButton(0))
        {
            if (_pause)
                return;
            Vector3 myPos3 = Input.mousePosition;
            // A depth of 10 places the point 10 units in front of the main camera before
            // conversion to world space.
            myPos3.z = 10;
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(myPos3);
            Vector2 myPos2 = new Vector2(worldPos.x, worldPos.y);
            // Only presses inside x from -1.5 to 1.5 and y from -4 to 1 spawn; for example a press
            // mapping to (0.5, -2) spawns, and one at (2, -2) does not.
            if (myPos2.y <= 1f && myPos2.y >= -4f && myPos2.x >= -1.5 && myPos2.x <= 1.5){
                this.InputForSpawnSimple();
            }
           
        }
    }
    #endregion

    #region Shell parametrs class methods
    /// <summary>
    /// Set color for circle
    /// </summary>
    /// <param name="color"></param>
    public void ColorForCircle(Color color) {
        // CircleRenderer keeps its own RGB and takes only the alpha, while CircleRendererBold
        // takes the whole colour, so alpha 0 hides both tints.
        this.CircleRenderer.color = new Color(CircleRenderer.color.r, CircleRenderer.color.g, CircleRenderer.color.b, color.a);
        CircleRendererBold.color = color;
        //Aniimation wizzard and effect
        if (color.a > 0) {
            // With a visible colour the fly animations run only while a shell is held or a special
            // type is selected; otherwise, or with alpha 0, attack and fly are cleared.
            if (this.CurrentShell != null || _webSpawnShell != CONSTANTS.CHARACTERISTICS.SHELL) {
                this.PlayerAnimator.SetBool("Fly", true);
                this.LineEffectAnimator.SetBool("Fly", true);
            } else {
                this.PlayerAnimator.SetBool("Attack", false);
                this.PlayerAnimator.SetBool("Fly", false);
                this.LineEffectAnimator.SetBool("Fly", false);
            }
        } else {
            this.PlayerAnimator.SetBool("Attack", false);
            this.PlayerAnimator.SetBool("Fly", false);
            this.LineEffectAnimator.SetBool("Fly", false);
        }
    }



    /// <summary>
    /// Set special effect visible to zero
    /// </summary>
    public void StopCircleRendered() {
        // Transparent black sends ColorForCircle down its alpha-0 branch.
        this.ColorForCircle(new Color(0, 0, 0, 0));
    }

    /// <summary>
    /// Updating shell emount
    /// Timer fo reading shells
    /// </summary>
    public void UpdateShells() {
        #region Light
        // Each of the four blocks follows the same steps: a maximum of 0 hides the type;
        // otherwise, while the count is below its maximum, elapsed time builds up, the fill shows
        // its share of the restore time, and reaching that time adds one shell and restarts the
        // timer.
        if (MaxLight == 0) {
            ImageForLightCoolDown.fillAmount = 0;
			LightObject.transform.localScale = new Vector3(0, 0, 0);
        } else {
            if (CurrentLight < MaxLight) {
                this._currentTimeForLight += Time.deltaTime;
                // Example: with TimeForLight 10 and 0.02 seconds per FixedUpdate step, the fill
                // reaches 0.5 after 250 steps and a shell is added after 500.
                ImageForLightCoolDown.fillAmount = this._currentTimeForLight / TimeForLight;
                if (this._currentTimeForLight >= TimeForLight) {
                    // One shell is added per full period; once the count reaches its maximum the
                    // timer and fill stop changing until a shell is used.
                    this.CurrentLight++;
                    this._currentTimeForLight = 0;
                    this.TextViewForCurrentLight.text = CurrentLight + (string.Empty);
                }
            }
        }
        #endregion

        #region Fireball
        if (this.MaxFireBall == 0) {
            ImageForFireballsCoolDown.fillAmount = 0;
			FireballObject.transform.localScale = new Vector3(0, 0, 0);
        } else {
            if (CurrentFireBall < MaxFireBall) {
                this._currentTimeForFireball += Time.deltaTime;
                ImageForFireballsCoolDown.fillAmount = this._currentTimeForFireball / TimeForFireball;
                if (this._currentTimeForFireball >= TimeForFireball) {
                    this.CurrentFireBall++;
                    this._currentTimeForFireball = 0;
                    this.TextViewForCurrentFireBall.text = CurrentFireBall+(string.Empty);
                }
            }
        }
        #endregion

        #region Freeze
        if (this.MaxFreeze == 0) {
            ImageForFreezeCoolDown.fillAmount = 0;
			FreezeObject.transform.localScale = new Vector3(0, 0, 0);
        } else {
            if (CurrentFreeze < MaxFreeze) {
                this._currentTimeFreeze += Time.deltaTime;
                ImageForFreezeCoolDown.fillAmount = this._currentTimeFreeze / TimeForFreeze;
                if (this._currentTimeFreeze >= TimeForFreeze) {
                    this.CurrentFreeze++;
                    this._currentTimeFreeze = 0;
                    this.TextViewForCurrentFreeze.text = CurrentFreeze + (string.Empty);
                }
            }
        }
        #endregion

        #region Poison
        if (this.MaxPoison == 0) {
            ImageForPoisonCoolDown.fillAmount = 0;
			PoisonObject.transform.localScale = new Vector3(0, 0, 0);
        } else {
            if (CurrentPoison < MaxPoison) {
                this._currentTimeForPoison += Time.deltaTime;
                ImageForPoisonCoolDown.fillAmount = this._currentTimeForPoison / TimeForPoison;
                if (this._currentTimeForPoison >= TimeForPoison) {
                    this.CurrentPoison++;
                    this._currentTimeForPoison = 0;
                    this.TextViewForCurrentPoison.text = CurrentPoison + (string.Empty);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Check whether current mana is not enough for the shell
    /// </summary>
    /// <returns>true if there is not enough mana</returns>
    public bool TryToSpawn(int mana) {
        // Returns true when mana is short, so callers treat true as the reason to stop; an equal
        // amount is enough, so 5 mana left against a cost of 5 returns false.
        return PrefabController.GetCurrentMana() < mana;
    }

    #endregion

    #region Touch helps methods

    private Vector3 GetPosition() {
        // Flattens this object's z to 0; the returned point is the mouse position converted at
        // depth 10 from the main camera, so it does not depend on this object's position.
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
        Vector3 myPos3 = Input.mousePosition;
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
        myPos3.z = 10;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(myPos3);
        return worldPos;
    }
    #endregion

    #region Mobile input
    /// <summary>
    /// Spawns a plain shell held for dragging, only when _isMobile is set, the button is down and
    /// no shell is held; on short mana GameManager shows a message instead.
    /// </summary>
    public void InputForSpawnSimple() {
        if (!_isMobile)
            return;

        if (Input.GetMouseButton(0) && this.CurrentShell == null) {
            if (this.TryToSpawn(ShellForSpawnSimple.GetComponent<ShellSettings>().Mana)) {
                GameManager.singleton.ShowManaMessage();
                Debug.Log("Not enough mana!");
                return;
            }
            _audioSource.clip = SimpleBallSoundTake;
            _audioSource.Play();
			PlayerAnimator.SetBool("Attack", true);
            // Both the last-spawned and the selected type are reset to SHELL, so a later
            // DecrementCurrentSpecialShell only plays the plain launch sound.
            this._characteristicsLast = CONSTANTS.CHARACTERISTICS.SHELL;
            this._webSpawnShell = CONSTANTS.CHARACTERISTICS.SHELL;
            // The three-argument Spawn stores the new shell in CurrentShell and starts dragging
            // it.
            this.Spawn(GetPosition(), ShellForSpawnSimple, PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.SHELL));
        }
    }

    /// <summary>
    /// Same flow as InputForSpawnSimple for freeze, but the count and mana are checked before the
    /// button state; the count itself is not lowered here but by DecrementShell.
    /// </summary>
    public void InputForSpawnFreeze() {
        if (this.CurrentFreeze <= 0 || !_isMobile)
            return;

        if (TryToSpawn(ShellForSpawnFreeze.GetComponent<ShellSettings>().Mana)) {
            GameManager.singleton.ShowManaMessage();
            Debug.Log("Not enough mana!");
            return;
        }

        if (Input.GetMouseButton(0) && this.CurrentShell == null) {
            _audioSource.clip = FreezeBallSoundTake;
            _audioSource.Play();
            // Records the type so that DecrementCurrentSpecialShell later charges the freeze
            // count.
            this._characteristicsLast = CONSTANTS.CHARACTERISTICS.FREEZE;
            this.Spawn(GetPosition(), ShellForSpawnFreeze, PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.FREEZE));
            // Tinting with a visible colour while CurrentShell is set turns the fly animations on.
            this.ColorForCircle(Color.blue);
        }
    }

    /// <summary>
    /// Same flow as InputForSpawnFreeze, for fireball shells.
    /// </summary>
    public void InputForSpawnFireball() {
        if (this.CurrentFireBall <= 0 || !_isMobile)
            return;

        if (TryToSpawn(ShellForSpawnFireball.GetComponent<ShellSettings>().Mana)) {
            GameManager.singleton.ShowManaMessage();
            Debug.Log("Not enough mana!");
            return;
        }

        if (Input.GetMouseButton(0) && this.CurrentShell == null) {
            _audioSource.clip = FireBallSoundTake;
            _audioSource.Play();
            this._characteristicsLast = CONSTANTS.CHARACTERISTICS.FIREBALL;
            this.Spawn(GetPosition(), ShellForSpawnFireball, PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.FIREBALL));
            this.ColorForCircle(Color.red);
        }
    }

    /// <summary>
    /// Same flow as InputForSpawnFreeze, for poison shells.
    /// </summary>
    public void InputForSpawnPoison() {
        if (this.CurrentPoison <= 0 || !_isMobile)
            return;

        if (TryToSpawn(ShellForSpawnPoison.GetComponent<ShellSettings>().Mana)) {
            GameManager.singleton.ShowManaMessage();
            Debug.Log("Not enough mana!");
            return;
        }

        if (Input.GetMouseButton(0) && this.CurrentShell == null) {
            _audioSource.clip = PoisonBallSound;
            _audioSource.Play();
            this._characteristicsLast = CONSTANTS.CHARACTERISTICS.POISON;
            this.Spawn(GetPosition(), ShellForSpawnPoison, PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.POISON));
            this.ColorForCircle(Color.green);
        }
    }

    /// <summary>
    /// Same flow as InputForSpawnFreeze, for light shells.
    /// </summary>
    public void InputForSpawnLight() {
        if (this.CurrentLight <= 0 || !_isMobile)
            return;

        if (TryToSpawn(ShellForSpawnLight.GetComponent<ShellSettings>().Mana)) {
            GameManager.singleton.ShowManaMessage();
            Debug.Log("Not enough mana!");
            return;
        }
        if (Input.GetMouseButton(0) && this.CurrentShell == null) {
            _audioSource.clip = LightBallSound;
            _audioSource.Play();
            this._characteristicsLast = CONSTANTS.CHARACTERISTICS.LIGHT;
            this.Spawn(GetPosition(), ShellForSpawnLight, PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.LIGHT));
            this.ColorForCircle(Color.cyan);
        }
    }


    /// <summary>
    /// Spawn shell
    /// </summary>
    /// <param name="positionForSpawn"> position for spawn shell (it isn't guarantee that position for spawn will set)</param>
    /// <param name="prefab">prefab with shell</param>
    public void Spawn(Vector3 positionForSpawn, GameObject prefab, int upgradeLevel) {
        if (_pause)
            return;
        _audioSource.volume = PrefabController.GetNoislyVolume() > 0 ? 1 : 0;
        GameObject newObj = Instantiate(prefab);
        // CurrentShell holds the dragged shell, and the Input methods refuse to spawn while it is
        // set.
        this.CurrentShell = newObj;
        newObj.transform.position = positionForSpawn;
        newObj.transform.parent = this.ParentForShell.transform;
        newObj.transform.localScale = this.StartScale;
        newObj.GetComponent<ShellSettings>().Upgrade(upgradeLevel);
        // Marks the shell active and forces its drag state instead of shooting it.
        newObj.GetComponent<ShellController>().CurrentShellActive = true;
        newObj.GetComponent<ShellController>().ForceDraging();
    }
    #endregion

    /// <summary>
    /// Decrement shell amount
    /// </summary>
    /// <param name="shell">decrement shell</param>
    public void DecrementShell(CONSTANTS.CHARACTERISTICS shell) {
        // Hides the circle first, then plays the launch clip; a special type also loses one from
        // its count, clears GameManager's matching NoUse flag and refreshes its text, while SHELL
        // only plays the sound.
        this.StopCircleRendered();
        if (CONSTANTS.CHARACTERISTICS.SHELL.Equals(shell)) {
            _audioSource.clip = SimpleBallSound;
            _audioSource.Play();
        } else {
            if (CONSTANTS.CHARACTERISTICS.FREEZE.Equals(shell)) {
                _audioSource.clip = FreezeBallSound;
                _audioSource.Play();
                // Callers check that the count is above 0 before a special shell is selected or
                // spawned.
                this.CurrentFreeze--;
                GameManager.singleton.NoUseFreeze = false;
                this.TextViewForCurrentFreeze.text = string.Empty + this.CurrentFreeze;
            } else
                if (CONSTANTS.CHARACTERISTICS.LIGHT.Equals(shell)) {
                    _audioSource.clip = LightBallSound;
                    _audioSource.Play();
                    this.CurrentLight--;
                    GameManager.singleton.NoUseLight = false;
                    this.TextViewForCurrentLight.text = string.Empty + this.CurrentLight;
                } else
                    if (CONSTANTS.CHARACTERISTICS.FIREBALL.Equals(shell)) {
                        _audioSource.clip = FireBallSound;
                        _audioSource.Play();
                        this.CurrentFireBall--;
                        GameManager.singleton.NoUseFireball = false;
                        this.TextViewForCurrentFireBall.text = string.Empty + this.CurrentFireBall;
                    } else
                        if (CONSTANTS.CHARACTERISTICS.POISON.Equals(shell)) {
                            _audioSource.clip = PoisonBallSound;
                            _audioSource.Play();
                            this.CurrentPoison--;
                            GameManager.singleton.NoUsePoison = false;
                            this.TextViewForCurrentPoison.text = string.Empty + this.CurrentPoison;
                        }
        }
    }


    /// <summary>
    /// Charges the type recorded by the last Input spawn, not the one selected through
    /// _webSpawnShell.
    /// </summary>
    public void DecrementCurrentSpecialShell() {
        this.DecrementShell(this._characteristicsLast);
    }


    #region Stop / Play States
    /// <summary>
    /// True while not paused; FixedUpdate uses it to gate refilling.
    /// </summary>
    public bool InGame() {
        return !_pause;
    }

    public void OnPauseGame() {
        this._pause = true;
    }

    /// <summary>
    /// Losing and winning pause just like OnPauseGame, and only OnPlayGame resumes.
    /// </summary>
    public void OnLoseGame() {
        this._pause = true;
    }
    public void OnWinGame() {
        this._pause = true;
    }
    public void OnPlayGame() {
        this._pause = false;
    }
    #endregion
}
