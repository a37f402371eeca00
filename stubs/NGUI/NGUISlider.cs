// Stands in for NGUI's slider under this project's name NGUISlider (NGUI: UISlider, a progress bar
// the player can drag; nothing drags it here).
public class NGUISlider : NGUIProgressBar
{
}
