// Stand-in for NGUI (UIScrollBar): a scroll view's bar, holding its value like a progress bar.
public class UIScrollBar : UIProgressBar
{
}
