// Stands in for NGUI's progress bar under this project's name NGUIProgressBar (NGUI: UIProgressBar).
public class NGUIProgressBar : UIProgressBar
{
}
