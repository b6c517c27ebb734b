// Stand-in for FluffyUnderware.Curvy.Controllers.SplineController (Curvy plug-in): while playing, moves along its Spline at Speed (units per second) each Update and places its transform on the curve, facing along it.
using UnityEngine;

namespace FluffyUnderware.Curvy.Controllers
{
    public enum SplineControllerConnectionBehavior
    {
        CurrentSpline,
        CustomSelector
    }

    /// <summary>Picks the way on at a spline connection (this stand-in's splines have no connections; it is only held).</summary>
    public abstract class ConnectedControlPointsSelector : MonoBehaviour
    {
    }

    public class SplineController : MonoBehaviour
    {
        enum PlayState
        {
            Stopped,
            Playing,
            Paused
        }

        CurvySpline m_Spline;
        float m_Position;
        PlayState m_State;

        public CurvyClamping Clamping { get; set; }
        public CurvyPositionMode PositionMode { get; set; }
        public float Speed { get; set; }
        public SplineControllerConnectionBehavior ConnectionBehavior { get; set; }
        public ConnectedControlPointsSelector ConnectionCustomSelector { get; set; }

        public CurvySpline Spline
        {
            get { return m_Spline; }
            set
            {
                m_Spline = value;
                Apply();
            }
        }

        /// <summary>Distance along the spline (Absolute) or TF 0..1 (Relative); setting it moves the transform there.</summary>
        public float Position
        {
            get { return m_Position; }
            set
            {
                float max = PositionMode == CurvyPositionMode.Absolute ? (m_Spline != null ? m_Spline.Length : 0f) : 1f;
                m_Position = Mathf.Clamp(value, 0f, max);
                Apply();
            }
        }

        public void Play()
        {
            m_State = PlayState.Playing;
        }

        public void Pause()
        {
            if (m_State == PlayState.Playing)
            {
                m_State = PlayState.Paused;
            }
        }

        void Update()
        {
            if (m_State != PlayState.Playing || m_Spline == null || Speed == 0f)
            {
                return;
            }
            float step = Speed * Time.deltaTime;
            if (PositionMode == CurvyPositionMode.Relative)
            {
                step = m_Spline.Length > 0f ? step / m_Spline.Length : 0f;
            }
            Position = m_Position + step;
        }

        void Apply()
        {
            if (m_Spline == null)
            {
                return;
            }
            float tf = PositionMode == CurvyPositionMode.Absolute ? m_Spline.DistanceToTF(m_Position) : m_Position;
            transform.position = m_Spline.Interpolate(tf, Space.World);
            Vector3 forward = m_Spline.GetTangentFast(tf, Space.World);
            if (forward.sqrMagnitude > 0f)
            {
                transform.rotation = Quaternion.LookRotation(forward, Vector3.up);
            }
        }
    }
}
