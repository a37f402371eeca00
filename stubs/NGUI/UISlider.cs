// Stands in for NGUI's UISlider (a progress bar the player can drag; nothing drags it here).
public class UISlider : UIProgressBar
{
}
