// Stand-in for a third-party raycast character-controller asset: it moves the character by its input, with no
// gravity or collisions (the host places the character), and hands a box landing on the head to its Platform.
using UnityEngine;

public class RaycastCharacterController : MonoBehaviour
{
	public RaycastCharacterInput characterInput;
	public float speed = 5f;
	public float jumpHeight = 2f;

	void Update()
	{
		if (characterInput == null) characterInput = GetComponent<RaycastCharacterInput>();
		Vector3 position = transform.position;
		position.x += characterInput.x * speed * Time.deltaTime;
		if (characterInput.jumpButtonDown) position.y += jumpHeight;
		transform.position = position;
	}

	/// <summary>A box came down on the character's head.</summary>
	public void HitFromAbove(Platform platform)
	{
		platform.DoAction(new RaycastCollider { direction = RC_Direction.UP }, this);
	}
}

public class RaycastCharacterInput : MonoBehaviour
{
	public float x;
	public bool jumpButtonDown;
}

public class RaycastCollider
{
	public RC_Direction direction;
}

public class Platform : MonoBehaviour
{
	public virtual void DoAction(RaycastCollider collider, RaycastCharacterController character) { }
}

public class HitBox : MonoBehaviour { }
