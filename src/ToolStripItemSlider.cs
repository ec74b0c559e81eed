/*
 * Hosts a Slider in tool strips and status strips. It forwards the slider's ValueChanged and
 * exposes Value, Min, Max and Step as direct pass-throughs.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace Assembly
{
  [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
  public class ToolStripItemSlider : ToolStripControlHost
  {
    private Slider slider;
    public event SliderEventHandler ValueChanged;

    public ToolStripItemSlider() : base(new Slider())
    {
      // Control is the Slider passed to the base constructor.
      slider = Control as Slider;
      if (slider != null)
        slider.ValueChanged += new SliderEventHandler(slider_ValueChanged);
    }

    private void slider_ValueChanged(object sender, EventArgs args)
    {
      // Re-raises with the original sender, which is the Slider, not this item.
      if (ValueChanged != null)
        ValueChanged(sender, args);
    }

    public float Value
    {
      get { return slider.Value; }
      set { slider.Value = value; }
    }

    public int Min
    {
      get { return slider.Min; }
      set { slider.Min = value; }
    }

    public int Max
    {
      get { return slider.Max; }
      set { slider.Max = value; }
    }

    public uint Step
    {
      get { return slider.Step; }
      set { slider.Step = value; }
    }
  }
}
