// Stand-in for Unity's UI package (UnityEngine.UI): Text, Image, Button and Slider keep what the
// scripts set; adding one turns the object's Transform into a RectTransform.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		float m_FillAmount = 1f;

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp(value, 0f, 1f); }
		}
	}

	public class Selectable : MonoBehaviour
	{
	}

	public class Button : Selectable
	{
	}

	/// <summary>
	/// A slider from 0 to 1.
	/// </summary>
	public class Slider : Selectable
	{
		float m_Value;

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp(value, 0f, 1f); }
		}
	}
}
