namespace AlleLix.ControlCollection
{
    /// <summary>
    /// A Control that names its default property
    /// </summary>
    public interface IObjectFormControl
    {
        /// <summary>
        /// Name of the Default Property of this Control
        /// </summary>
        string DefaultProperty { get; }
    }
}
