/*
 * Animates a UI arrow that bobs back and forth, pointing in one of four directions. Awake caches
 * the TweenPosition. Initialize runs only once: it stores the direction, sets up a 0.4 second
 * ping-pong tween and starts it. The SetPosition overloads later move the arrow and re-aim the
 * tween's end points, using the direction already stored.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
	private bool m_bInitialize = false;

	private TweenPosition m_Tween = null;
	private Arrow m_Direction;

	/// <summary>
	/// Initialize and every tween call below depend on this cached TweenPosition, so a
	/// TweenPosition must sit on the same GameObject.
	/// </summary>
	private void Awake()
	{
		if (null == m_Tween)
		{
			m_Tween = GetComponent<TweenPosition>();
		}
	}

	public void Initialize(Arrow i_Arrow, Vector2 i_Pos)
	{
		if (m_bInitialize)
		{
			return;
		}
		// The direction must be stored before _updatePositionWithTween runs, because that method
		// picks the offset and the rotation from m_Direction.
		m_Direction = i_Arrow;

		gameObject.layer = 9;

		m_Tween.style = UITweener.Style.PingPong;
		m_Tween.duration = 0.4f;
		m_Tween.tweenFactor = 0;

		_updatePositionWithTween(i_Pos);
		m_Tween.ResetToBeginning();
		m_Tween.PlayForward();
		m_bInitialize = true;
	}

	/// <summary>
	/// Rewinds to the start but does not restart the tween; call PlayForward or re-enable the tween
	/// to animate again.
	/// </summary>
	public void ResetTween()
	{
		m_Tween.tweenFactor = 0;
		m_Tween.ResetToBeginning();
	}

	public void SetTweenEnable(bool i_Visible)
	{
		m_Tween.enabled = i_Visible;
	}

	public void SetPosition(Vector2 i_Pos)
	{
		_updatePositionWithTween(i_Pos);
	}

	public void SetPosition(float i_X, float i_Y)
	{
		_updatePositionWithTween(new Vector2(i_X, i_Y));
	}

	/// <summary>
	/// The arrow rests at i_Pos and ping-pongs 20 units along its axis. For example, Left at (100,
	/// 50) tweens from (100,50,0) to (120,50,0) and is rotated 90°. A direction outside the four
	/// cases leaves from, to and rotation at zero or identity.
	/// </summary>
	private void _updatePositionWithTween(Vector2 i_Pos)
	{
		Quaternion posQuaternion = Quaternion.Euler(0f, 0f, 0f);
		Vector3 from = new Vector3();
		Vector3 to = new Vector3();
		float positionX = i_Pos.x;
		float positionY = i_Pos.y;
		float positionZ = 0f;

		switch(m_Direction)
		{
		case Arrow.Up:
			from = new Vector3(positionX, positionY, positionZ);
			to = new Vector3(positionX, positionY - 20f, positionZ);
			posQuaternion = Quaternion.Euler(0f, 0f, 0f);
			break;
		case Arrow.Down:
			from = new Vector3(positionX, positionY, positionZ);
			to = new Vector3(positionX, positionY + 20f, positionZ);
			posQuaternion = Quaternion.Euler(0f, 0f, 180f);
			break;
		case Arrow.Left:
			from = new Vector3(positionX, positionY, positionZ);
			to = new Vector3(positionX + 20f, positionY, positionZ);
			posQuaternion = Quaternion.Euler(0f, 0f, 90f);
			break;
		case Arrow.Right:
			from = new Vector3(positionX, positionY, positionZ);
			to = new Vector3(positionX - 20f, positionY, positionZ);
			posQuaternion = Quaternion.Euler(0f, 0f, -90f);
			break;
		}

		transform.localPosition = new Vector3(positionX, positionY, positionZ);
		transform.localRotation = posQuaternion;
		m_Tween.from = from;
		m_Tween.to = to;
	}
}
