using UnityEngine;
using UnityEngine.UI;

 ///An mask Image Component which is able to detect the original point use texture
 ///
[RequireComponent(typeof(Image))]
[RequireComponent(typeof(RectTransform))]
public class ButtonMask : MonoBehaviour, ICanvasRaycastFilter {
	/// <summary>
	/// Lets a raycast hit only where the sprite pixel under the pointer has alpha above zero.
	/// </summary>
	private Image _image;
	private Sprite _sprite;

	private void Start() {
		_image = GetComponent<Image>();
	}

	/// <summary>
	/// Given a point and a camera is the raycast valid.
	/// </summary>
	/// <returns><c>true</c>, if raycast location valid was ised, <c>false</c> otherwise.</returns>
	/// <param name="sp">Screen position.</param>
	/// <param name="eventCamera">Raycast camera.</param>
	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
		//set up
		_sprite = _image.sprite;
		var imageRectTransform = (RectTransform)transform;
		Vector2 local;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(imageRectTransform, sp, eventCamera, out local);

		var rect = imageRectTransform.rect;
		// Converts from pivot-relative to bottom-left-relative. With a width of 100 and a pivot of
		// 0.5, a local x of -50 becomes 0.
		var local2 = new Vector2(local.x + imageRectTransform.pivot.x * rect.width,
		                         local.y + imageRectTransform.pivot.y * rect.height);

		// textureRect gives the sprite's place in its texture, so x and y are texture pixels.
		var spriteRect = _sprite.textureRect;
		var rect2 = imageRectTransform.rect;

		var x = 0;
		var y = 0;
		switch (_image.type) {
			// In sliced images the borders map one to one and only the middle is stretched
			// proportionally.
			case Image.Type.Sliced:
				var border = _sprite.border;
				// check x to find pixel
				if (local2.x < border.x) {
					x = Mathf.FloorToInt(spriteRect.x + local2.x);
				} else if (local2.x > rect2.width - border.z) {
					x = Mathf.FloorToInt(spriteRect.x + spriteRect.width - (rect2.width - local2.x));
				} else {
					x = Mathf.FloorToInt(spriteRect.x + border.x + ((local2.x - border.x) /
					                                                (rect2.width - border.x - border.z) * (spriteRect.width - border.x - border.z)));
				}

				// check y 
				if (local2.y < border.y) {
					y = Mathf.FloorToInt(spriteRect.y + local2.y);
				} else if (local2.y > rect2.height - border.w) {
					y = Mathf.FloorToInt(spriteRect.y + spriteRect.height - (rect2.height - local2.y));
				} else {
					y = Mathf.FloorToInt(spriteRect.y + border.y + ((local2.y - border.y) /
					                                                (rect2.height - border.y - border.w) * (spriteRect.height - border.y - border.w)));
				}
				break;

			// for simple
			default:
				// Simple images scale linearly across the whole sprite.
				x = Mathf.FloorToInt(spriteRect.x + spriteRect.width * local2.x / rect2.width);
				y = Mathf.FloorToInt(spriteRect.y + spriteRect.height * local2.y / rect2.height);
				break;
		}

		// find color and calculate
		try {
			// GetPixel throws on an unreadable texture. The component then removes itself and this
			// hit is rejected.
			var alpha = _sprite.texture.GetPixel(x, y);
			return (alpha.a > 0);
		} catch (UnityException) {
			Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'");
			Destroy(this);
			return false;
		}
	}
}
