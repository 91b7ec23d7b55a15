using UnityEngine;

/// <summary>
/// Class for flying ghost text
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class TextFlyController:MonoBehaviour,IPauseable {
    private TextMesh _textMesh;

    #region Settings

    /// <summary>
    /// Flying text
    /// </summary>
    public string Text = string.Empty;

    /// <summary>
    /// Life time
    /// </summary>
    [Range(0,5)]
    public float Duration = 2f;

    /// <summary>
    /// Speed for text flying
    /// </summary>
    [Range(0.1f,3)]
    public float SpeedMoveing = 1f;

    /// <summary>
    /// Vector for moveing
    /// </summary>
    public Vector3 MoveVector = Vector3.up;

    /// <summary>
    /// Color for text
    /// </summary>
    public Color TextColor = Color.white;
    #endregion

    /// <summary>
    /// Static, so pausing any one flying text pauses the flag for all of them. FixedUpdate does not
    /// read this flag, so movement continues.
    /// </summary>
    static bool _pause = false;

    /// <summary>
    /// Set text and start to count lifetime
    /// </summary>
    void Start() {
       
        _textMesh = GetComponent<TextMesh>();

        this.Set();
        // The object is destroyed after Duration seconds. A Duration of 0 destroys it at the end
        // of the frame.
        Destroy(gameObject, Duration);
    }

    /// <summary>
    /// Set color and test of the textmesh
    /// </summary>
    void Set() {
        this._textMesh.text = this.Text;
        this._textMesh.color = this.TextColor;
    }

    /// <summary>
    /// Move text to up
    /// </summary>
    void FixedUpdate() {
        var step = SpeedMoveing * Time.deltaTime;
        // Moves a distance of step toward a point one MoveVector ahead. For a MoveVector of length
        // 1 or more, that is SpeedMoveing units per second.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + MoveVector, step);
    }


    #region Stop / PLay control methods

    public bool InGame() {
        return !_pause;
    }

    public void OnPauseGame() {
        _pause = true;
    }

    public void OnLoseGame() {
        _pause = true;
        // Losing or winning removes the text at once instead of waiting out Duration.
        Destroy(gameObject);
    }
    public void OnWinGame() {
        _pause = true;
        Destroy(gameObject);
    }
    public void OnPlayGame() {
        _pause = false;
    }
    #endregion
}
