namespace AlleLix.ControlCollection
{
    /// <summary>
    /// Caption button that shows the maximize or the restore image
    /// </summary>
    public class MaximizeButton : FormButton
    {
        public enum State
        {
            Maximize,
            Restore
        }

        private State _ButtonState = State.Maximize;

        public MaximizeButton() : base(null, null)
        {
            ButtonState = State.Maximize;
        }

        /// <summary>
        /// The action the next click performs; it picks the image.
        /// </summary>
        public State ButtonState
        {
            get { return _ButtonState; }
            set
            {
                _ButtonState = value;
                if (value == State.Maximize) SetImages(Properties.Resources.maximize_window_26x26, Properties.Resources.maximize_window_filled_filled_26x26);
                else SetImages(Properties.Resources.restore_window_26x26, Properties.Resources.restore_window_filled_filled_26x26);
            }
        }
    }
}
