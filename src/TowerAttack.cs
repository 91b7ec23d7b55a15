using UnityEngine;

/// <summary>
/// Class for spawn shell and shoot it
/// </summary>
public class TowerAttack : MonoBehaviour, IPauseable {
    /// <summary>
    /// Shell for spawn
    /// </summary>
    public GameObject ShellPrefab;
    /// <summary>
    /// Interval for next spawn
    /// </summary>
    public float Interval = 5;

    /// <summary>
    /// Start scale of the shell, cause when you spawn it, it has size vector.one
    /// </summary>
    [HideInInspector]
    public Vector3 StartScale = Vector3.one;

    /// <summary>
    /// Static, so pausing one tower pauses them all.
    /// </summary>
    static bool _pause = false;
    /// <summary>
    /// Spawn shell and shoot it
    /// </summary>
    public void Shoot() {
        // While paused the shell is skipped, but the next Shoot is still scheduled. Firing
        // therefore resumes on its own timing after play continues.
        if (!_pause) {
            GameObject newObj = Instantiate(ShellPrefab);
            newObj.transform.parent = this.transform;
            newObj.transform.localScale = this.StartScale;
            // Fires straight up in world space at the prefab's ShootSpeed. Spawn position is the
            // prefab's, because no position is assigned before parenting.
            newObj.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 1, 0) * newObj.GetComponent<ShellController>().ShootSpeed;
        }
        Invoke("Shoot", Interval);
    }
	/// <summary>
	/// Start shooting
	/// </summary>
	public void Start () {
        this.Shoot();
	}

    #region Stop / Play States
    public bool InGame() {
        return !_pause;
    }

    public void OnPauseGame() {
        _pause = true;
    }

    public void OnLoseGame() {
        _pause = true;
    }
    public void OnWinGame() {
        _pause = true;
    }
    public void OnPlayGame() {
        _pause = false;
    }
    #endregion
}
