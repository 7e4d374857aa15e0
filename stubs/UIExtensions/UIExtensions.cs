// Working replacement for the UI Extensions widgets the game uses (page snap, radar chart, colour picker): each holds what is set and fires its events.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	/// <summary>Pages of a horizontal scroller; the page shown is what was last set (a person's swipe sets it too).</summary>
	public class HorizontalScrollSnap : MonoBehaviour
	{
		public int CurrentPage { get; set; }
	}

	/// <summary>A radar chart: one value per corner, drawn by nobody.</summary>
	public class RadarPolygon : MaskableGraphic
	{
		public float[] value = new float[4];
	}
}

namespace UnityEngine.UI.Extensions.ColorPicker
{
	public class ColorChangedEvent : UnityEvent<Color> { }

	public class ColorPickerControl : MonoBehaviour
	{
		Color color = Color.white;
		public ColorChangedEvent onValueChanged = new ColorChangedEvent();

		/// <summary>Setting a different colour, as a person picking one does, raises onValueChanged.</summary>
		public Color CurrentColor
		{
			get { return color; }
			set { if (color == value) return; color = value; onValueChanged.Invoke(value); }
		}
	}
}
