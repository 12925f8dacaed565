using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using ElectricalAddinSDK.General;
using EwAPI;

namespace ElectricalAddinSDK.Commands
{
    /// <summary>
    /// A command that the host runs by its name: Register hands it to the host, which then calls
    /// execute, getFlags and getDescription back. Subclasses need a public parameterless
    /// constructor, because the add-in's commands are created by reflection.
    /// </summary>
    public abstract class AbstractCommand : IEwCommandX
    {
        private static int lastCreationOrder;

        /// <summary>
        /// Rises with every command created, so commands created later (the caption bar ones) are
        /// unregistered first.
        /// </summary>
        public int CreationOrder { get; } = Interlocked.Increment(ref lastCreationOrder);

        public abstract string CommandName { get; }

        /// <summary>
        /// A command marked with <see cref="RegisterAsNakedCommandAttribute"/> is registered only in
        /// the products it lists; elsewhere it is skipped without error.
        /// </summary>
        public virtual EwErrorCode Register()
        {
            if (!IsRegisteredInCurrentProduct())
                return EwErrorCode.EW_NO_ERROR;
            return ServiceContainer.Get<EwApplicationX>().registerCommand(CommandName, this);
        }

        public virtual EwErrorCode Unregister()
        {
            if (!IsRegisteredInCurrentProduct())
                return EwErrorCode.EW_NO_ERROR;
            return ServiceContainer.Get<EwApplicationX>().unregisterCommand(CommandName);
        }

        public abstract EwErrorCode execute(EwCommandContextX commandContextX);

        public virtual int getFlags(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return 0;
        }

        public abstract string getDescription(out EwErrorCode errorCode);

        private bool IsRegisteredInCurrentProduct()
        {
            RegisterAsNakedCommandAttribute nakedCommand = GetType().GetCustomAttribute<RegisterAsNakedCommandAttribute>();
            return nakedCommand == null || nakedCommand.ArrayOfSoftTypes.Contains(ServiceContainer.Get<EwApplicationX>().getSoftType(out _));
        }
    }
}
