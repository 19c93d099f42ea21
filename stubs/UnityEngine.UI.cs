// Stand-in for Unity's UI components: the values the scripts set and read, nothing drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; }
	}

	public class Image : Behaviour
	{
		public float fillAmount { get; set; }
	}

	public class Button : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	/// <summary>
	/// As Unity's, the value stays between minValue and maxValue.
	/// </summary>
	public class Slider : Behaviour
	{
		float current;

		public float minValue { get; set; }
		public float maxValue { get; set; } = 1;

		public float value
		{
			get { return current; }
			set { current = Mathf.Clamp(value, minValue, maxValue); }
		}
	}
}
