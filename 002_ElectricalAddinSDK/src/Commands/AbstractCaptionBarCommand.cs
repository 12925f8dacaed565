namespace ElectricalAddinSDK.Commands
{
    /// <summary>
    /// A command of the caption bar. These are registered after the main ribbon has been laid
    /// out, and unregistered before the other commands.
    /// </summary>
    public abstract class AbstractCaptionBarCommand : AbstractCommand
    {
    }
}
