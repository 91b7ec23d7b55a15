/*
 * Lets the player drag the active shell with the left mouse button and release it as a shot. While
 * the button is held, Update moves the shell toward the cursor and turns it toward an aim point
 * ahead. Releasing the button, or moving the cursor above MaxY, calls Shoot, which measures the
 * drag from its start position to its end position. A long enough drag spends mana, launches the
 * Rigidbody2D along that direction and schedules destruction. A short drag destroys the shell at
 * once. Either way the spawner's current shell is cleared. Pause, lose and win callbacks stop
 * input until OnPlayGame.
 */
using System;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
public class ShellController : MonoBehaviour, IPauseable
{
    /// <summary>
    /// Set by a press (or ForceDraging) and checked on release, so only an active drag produces a
    /// shot.
    /// </summary>
    private bool _draging;
    private Vector3 _lastMousePosition;
    private Vector3 _lastDeltaPosition;
    public float MinimumDeltaPosition;
    /// <summary>
    /// Drag endpoints in world space; Shoot uses their distance and their direction.
    /// </summary>
    private Vector3 StartDragingPosition = Vector3.zero;
    private Vector3 EndDragingPosition = Vector3.zero;
    /// <summary>
    /// Minimum drag length for a real shot; a distance is never negative, so with the default of -5
    /// every drag passes.
    /// </summary>
    public float DistanceForDraging = -5f;
    public float ShootSpeed = 10f;
    public float FollowingSpeed = 20f;
    public float ForwardSpeed = 10f;
    public float MaxY;
    public bool CurrentShellActive;
    public Vector3 DeltaForVision;
    private bool _pause;

    /// <summary>
    /// If the shell still exists 1.5 s after a shot, this clears the no-miss achievement flag and
    /// destroys the shell one second later.
    /// </summary>
    public void DestroyMySelf()
    {
        GameManager.singleton.AchivmentNoMissSpells = false;
        Destroy(gameObject, 1f);
    }

    public void Start()
    {
        StartDragingPosition = transform.position;
    }

    void clearLightRenderer()
    {
        GameObject.Find("LightRender").GetComponent<UILineRenderer>().Clear(1);
    }

    void Update()
    {
        if (InGame() && CurrentShellActive)
        {
            WorkWhitMouse();
        }
    }

    void WorkWhitMouse()
    {
        if (Input.GetMouseButton(0))
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            // touch/mouse position, update continuously
            Vector3 mouse = Input.mousePosition;
            Vector3 delta = Input.mousePosition - _lastMousePosition;
            // Began on the press frame, Moved when the cursor shifted more than one pixel since
            // the last frame, otherwise Stationary; only Began is tested below.
            TouchPhase phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : (delta.sqrMagnitude > 1f ? TouchPhase.Moved : TouchPhase.Stationary);
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            // ScreenToWorldPoint needs a depth; z = 10 projects the cursor 10 units in front of
            // the camera.
            mouse.z = 10f;
            var mousePosition = Camera.main.ScreenToWorldPoint(mouse);
            Vector2 pos2D = new Vector2(mousePosition.x, mousePosition.y);

            // A drag only starts on the press frame; ForceDraging sets the flag without recording
            // a start position.
            if (phase == TouchPhase.Began && !_draging)
            {
                StartDragingPosition = transform.position;
                _draging = true;
            }
            if (_draging)
            {
                EndDragingPosition = transform.position;
                FollowToTouchPosition(pos2D);
            }
            _lastMousePosition = Input.mousePosition;
            _lastDeltaPosition = delta;

        }
        else
        {
            // On release after a drag, the shell's current position ends the drag and the shot is
            // resolved; the rotation resets whether or not a drag was active.
            if (_draging)
            {
                _draging = false;
                EndDragingPosition = transform.position;
                Shoot(_lastDeltaPosition);
            }
            transform.eulerAngles = new Vector3(0f, 0f, 0f);
            _draging = false;
        }
    }

    void WorkWhitTouches()
    {
        WorkWhitMouse();
    }

    public void DecrementManaForSpell()
    {
        PrefabController.DecrementCurrentMana(GetComponent<ShellSettings>().Mana);
        GameManager.singleton.UpdateMana();
    }

    public void ForceDraging()
    {
        _draging = true;
    }

    public void FollowToTouchPosition(Vector3 touchPos)
    {
        MoveToPoint(touchPos);
    }



    public void MoveToPoint(Vector3 point)
    {
        // Crossing MaxY ends the drag immediately with a shot from the current position, and the
        // shell does not move this frame.
        if (point.y > MaxY)
        {
            Vector3 delta = Input.mousePosition - _lastMousePosition;
            _lastMousePosition = Input.mousePosition;
            _lastDeltaPosition = delta;
            EndDragingPosition = transform.position;
            Shoot(_lastDeltaPosition);
            return;

        }
        point += DeltaForVision;
        // MoveTowards limits each step to FollowingSpeed units per second, so the shell trails a
        // fast cursor.
        float speed = FollowingSpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, point, speed);
        // The aim point ends up at the cursor plus four times DeltaForVision, because the offset
        // was already added once above.
        point += DeltaForVision * 3;
        float dCarrotPositionX = point.x - transform.position.x;
        // Doubling the x difference exaggerates the tilt for sideways offsets.
        dCarrotPositionX = dCarrotPositionX * 2;
        float dCarrotPositionY = point.y - transform.position.y;

        if (Math.Abs(dCarrotPositionX) + Math.Abs(dCarrotPositionY) > 0)
        {
            // Atan2 gives the aim angle and 90 is subtracted so that straight up means no
            // rotation; for example, (0,1) gives 90 - 90 = 0 and (2,2) gives 45 - 90 = -45
            // degrees.
            float angle = (float)Math.Atan2(dCarrotPositionY, dCarrotPositionX);
            float angleDegrees = angle * 360 / (2 * (float)Math.PI);
            float rotate = angleDegrees - 90;
            transform.eulerAngles = new Vector3(0, 0, rotate);
        }
        else
        {
            transform.eulerAngles = new Vector3(0f, 0f, 0f);
        }
    }

    public void Shoot(Vector3 deltaPosition)
    {
        float dist = Vector3.Distance(StartDragingPosition, EndDragingPosition);
        if (dist >= DistanceForDraging)
        {
            DecrementManaForSpell();
            ShellSpawner.Singleton.DecrementCurrentSpecialShell();
            // The direction is normalized, so the drag length does not change the speed; the speed
            // is ShootSpeed.
            GetComponent<Rigidbody2D>().velocity = (EndDragingPosition - StartDragingPosition).normalized * ShootSpeed;
            CurrentShellActive = false;
            ShellSpawner.Singleton.CurrentShell = null;
            // The shell flies for 1.5 s, and then DestroyMySelf waits one more second.
            Invoke("DestroyMySelf", 1.5f);
        }
        else
        {
            // A drag that is too short costs no mana. Destroy takes effect at the end of the
            // frame, so the spawner cleanup below still runs.
            Destroy(gameObject);
            CurrentShellActive = false;
            ShellSpawner.Singleton.CurrentShell = null;
            ShellSpawner.Singleton.StopCircleRendered();
           
        }
    }

    /// <summary>
    /// Launches toward a world point without spending mana or touching spawner state.
    /// </summary>
    public void ShootToPoint(Vector3 target)
    {
        var deltaPos = target - transform.position;
        GetComponent<Rigidbody2D>().velocity = deltaPos.normalized * ShootSpeed;
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // A ShellBlock hit with LightMinionsDamageCount above zero adds the hit point to the line
        // renderer and clears it 0.8 s later; hitting any other trigger counts as a miss.
        if (collision.tag.Equals("ShellBlock"))
        {
            if (GetComponent<ShellSettings>().LightMinionsDamageCount > 0)
            {
                FindObjectOfType<UILineRenderer>().AddPosition(transform.position);
                Invoke("ClearLight", 0.8f);
            }

        }
        else
        {
            GameManager.singleton.AchivmentNoMissSpells = false;
        }
    }

    public void ClearLight()
    {
        FindObjectOfType<UILineRenderer>().Clear(1);
    }

    public void OnCollisionStay2D(Collision2D collision)
    {
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
    }

    /// <summary>
    /// Only the pause flag gates input. Pause, lose and win all set it, and only OnPlayGame clears
    /// it.
    /// </summary>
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
}
