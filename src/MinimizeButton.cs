namespace AlleLix.ControlCollection
{
    /// <summary>
    /// Caption button that shows the minimize image
    /// </summary>
    public class MinimizeButton : FormButton
    {
        public MinimizeButton() : base(Properties.Resources.minimize_window_26x26, Properties.Resources.minimize_window_filled_filled_26x26) { }
    }
}
