/*
 * Screen that drives a separate free camera. On creation it copies the main camera's pose and
 * freezes time. Its move, rotate and speed methods use unscaled delta time, so they keep working
 * while time is frozen. It can also drop the first Player-tagged object where the camera looks and
 * toggle the time freeze. Destroying the screen copies the main camera's pose again and restores
 * normal time.
 */
using UnityEngine;
using LorvaTor.ScreenModule;
#pragma warning disable 0618

public class FreeCamScreen : BaseScreen
{
    #region Fields

    [SerializeField]
    private Camera m_FreeCam;

    [SerializeField]
    private float m_MoveCamSpeed = 5f;
    [SerializeField]
    private float m_RotCamSpeed = 45f;

    #endregion

    #region Properties

    public bool ControlsEnabled { get; set; }

    #endregion
    #region Unity Methods

    protected override void Awake()
    {
        base.Awake();

        // We put the debug cam in the same position and same rotation than the camera above the world when starting.
        m_FreeCam.transform.position = Camera.main.transform.position;
        m_FreeCam.transform.rotation = Camera.main.transform.rotation;

        ControlsEnabled = true;

        // We freeze time to start with when entering Free Cam Mode. This way you don't accidentally get Gamed Over because a Boulder killed you
        // while you were looking for a nice camera angle.
        FreezeTime();
    }

    private void OnDestroy()
    {
        m_FreeCam.transform.position = Camera.main.transform.position;
        m_FreeCam.transform.rotation = Camera.main.transform.rotation;

        UnfreezeTime();

        base.OnDestroy();
    }

    #endregion

    #region Methods


    #region Free Cam Movement Methods

    public void MoveForward()
    {
        // Unscaled delta time keeps the camera moving while timeScale is 0 after FreezeTime.
        m_FreeCam.transform.position += m_FreeCam.transform.forward * Time.unscaledDeltaTime * m_MoveCamSpeed;
    }

    public void MoveBack()
    {
        m_FreeCam.transform.position -= m_FreeCam.transform.forward * Time.unscaledDeltaTime * m_MoveCamSpeed;
    }

    public void MoveRight()
    {
        m_FreeCam.transform.position += m_FreeCam.transform.right * Time.unscaledDeltaTime * m_MoveCamSpeed;
    }

    public void MoveLeft()
    {
        m_FreeCam.transform.position -= m_FreeCam.transform.right * Time.unscaledDeltaTime * m_MoveCamSpeed;
    }

    public void MoveUp()
    {
        m_FreeCam.transform.position += m_FreeCam.transform.up * Time.unscaledDeltaTime * m_MoveCamSpeed;
    }

    public void MoveDown()
    {
        m_FreeCam.transform.position -= m_FreeCam.transform.up * Time.unscaledDeltaTime * m_MoveCamSpeed;
    }

    #endregion

    #region Rotation Cam Methods

    public void RotateRight()
    {
        // Rotating around its own position turns the camera in place about its local up axis; the
        // forward and right variants below do the same about those axes.
        m_FreeCam.transform.RotateAround(m_FreeCam.transform.position, m_FreeCam.transform.up, m_RotCamSpeed * Time.unscaledDeltaTime);
    }

    public void RotateLeft()
    {
        m_FreeCam.transform.RotateAround(m_FreeCam.transform.position, m_FreeCam.transform.up, -m_RotCamSpeed * Time.unscaledDeltaTime);
    }

    public void RotateForward()
    {
        m_FreeCam.transform.RotateAround(m_FreeCam.transform.position, m_FreeCam.transform.right, m_RotCamSpeed * Time.unscaledDeltaTime);
    }

    public void RotateBack()
    {
        m_FreeCam.transform.RotateAround(m_FreeCam.transform.position, m_FreeCam.transform.right, -m_RotCamSpeed * Time.unscaledDeltaTime);
    }

    public void RotateSideRight()
    {
        m_FreeCam.transform.RotateAround(m_FreeCam.transform.position, m_FreeCam.transform.forward, m_RotCamSpeed * Time.unscaledDeltaTime);
    }

    public void RotateSideLeft()
    {
        m_FreeCam.transform.RotateAround(m_FreeCam.transform.position, m_FreeCam.transform.forward, -m_RotCamSpeed * Time.unscaledDeltaTime);
    }

    #endregion

    #region Joystick Input Methods

    private Vector2 GetLeftJoyStickInput()
    {
        return new Vector2(Input.GetAxis("LeftStickXAxis"), Input.GetAxis("LeftStickYAxis"));
    }

    private Vector2 GetRightJoyStickInput()
    {
        return new Vector2(Input.GetAxis("RightStickXAxis"), Input.GetAxis("RightStickYAxis"));
    }

    #endregion

    #region Speed Methods

    public void MoveSpeedUp()
    {
        // There is no bound: each press doubles the speed, from 5 to 10 to 20, and MoveSpeedDown
        // halves it the same way.
        m_MoveCamSpeed *= 2f;
    }

    public void MoveSpeedDown()
    {
        m_MoveCamSpeed /= 2f;
    }

    #endregion

    #region Hero Position Methods
    public void TeleportHero()
    {
        // Only the first object returned with the Player tag is moved; nothing happens when none
        // exists.
        GameObject[] tHeroes = GameObject.FindGameObjectsWithTag("Player");

        if (tHeroes == null || tHeroes.Length == 0)
        {
            return;
        }

        RaycastHit tHitInfo;

        // The ray has no length limit. On a hit the object lands one unit above the hit point, and
        // a miss changes nothing.
        if (Physics.Raycast(m_FreeCam.transform.position, m_FreeCam.transform.forward, out tHitInfo))
        {
            tHeroes[0].transform.position = tHitInfo.point + Vector3.up;
        }
    }

    #endregion

    #region Time Methods

    public void ToggleFreezeTime()
    {
        // Time counts as frozen only when timeScale is exactly 0, so a slowed game is frozen
        // rather than resumed.
        if (Time.timeScale == 0f)
        {
            UnfreezeTime();
        }
        else
        {
            FreezeTime();
        }
    }

    public void FreezeTime()
    {
        Time.timeScale = 0f;
        Time.fixedDeltaTime = 0f;
    }

    public void UnfreezeTime()
    {
        // Always resumes at scale 1, which drops any speed set with the debug screen's Speed
        // buttons. It also restores a fixed step of 0.02 seconds, which is 50 physics steps per
        // second.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.020f; // Default time = 0.020f 
    }

    #endregion


    #endregion
}
