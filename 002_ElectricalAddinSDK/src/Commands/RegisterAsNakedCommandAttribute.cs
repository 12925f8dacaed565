using EwAPI;
using System;

namespace ElectricalAddinSDK.Commands
{
    /// <summary>
    /// Custom attribute to register class as the naked command for certain product list of <see cref="EwSeSoftType"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class RegisterAsNakedCommandAttribute : Attribute
    {
        /// <summary>
        /// Gets array of products in which the commands gets registered upon start of the electrical application.
        /// </summary>
        public EwSeSoftType[] ArrayOfSoftTypes { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="softTypes">product(s) in which the command is supposed to be registered or executed</param>
        public RegisterAsNakedCommandAttribute(params EwSeSoftType[] softTypes)
        {
            // The params array is stored as given. With no arguments it is empty, not null.
            ArrayOfSoftTypes = softTypes;
        }
    }
}
