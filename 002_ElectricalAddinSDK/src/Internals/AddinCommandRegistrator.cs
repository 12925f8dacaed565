using System;
using System.Collections.Generic;
using System.Linq;
using ElectricalAddinSDK.Commands;
using ElectricalAddinSDK.General;
using EwAPI;

namespace ElectricalAddinSDK.Internals
{
    /// <summary>
    /// Tracks only commands whose Register succeeded, so that exactly those instances can be
    /// unregistered later.
    /// </summary>
    internal class AddinCommandRegistrator
    {
        private List<AbstractCommand> listOfCommandRegistered = new List<AbstractCommand>();

        public EwErrorCode RegisterAllCommands()
        {
            // Concrete AbstractCommand subclasses in the registered add-in assembly. Each needs a
            // public parameterless constructor for Activator.CreateInstance.
            IEnumerable<Type> listOfAbstractCommands = ServiceContainer.Get<System.Reflection.Assembly>().GetTypes().Where(type => type.IsSubclassOf(typeof(AbstractCommand)) && !type.IsAbstract);
            //first key point, at EWfirstInit, register all command that are not involved into captionbar
            IEnumerable<Type> listAbstractCommandWithoutCaptionBar =
                listOfAbstractCommands.Where(type => !type.IsSubclassOf(typeof(AbstractCaptionBarCommand)));
            // If this first group fails, no caption bar command is registered and the ribbon is
            // not recalculated.
            EwErrorCode ewErrorCode = RegisterListAbstractCommands(listAbstractCommandWithoutCaptionBar);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                return ewErrorCode;

            //second key point, refresh main ribbon bar
            RefreshMainRibbonBar();

            // third key point, register commands involved in captionbar
            return RegisterListAbstractCommands(listOfAbstractCommands.Where(type => type.IsSubclassOf(typeof(AbstractCaptionBarCommand))));
        }

        /// <summary>
        /// Unregister all Commmand instance registered :
        /// </summary>
        /// <returns>return true is there's no errors while unregistering all commands</returns>
        public bool UnregisterAllCommands()
        {
            //Order the command by descending creationOrder in order to unregister captionBar commands first
            //then the non captionBar command as close the solidworks session in a normal context.
            // OrderByDescending buffers its source on first enumeration, so removing items inside
            // the loop is allowed.
            var commandToUnregister = listOfCommandRegistered
                .Where(instance => instance.GetType().IsSubclassOf(typeof(AbstractCommand)))
                .OrderByDescending(instance => instance.CreationOrder);

            bool success = true;
            foreach (AbstractCommand instance in commandToUnregister)
            {
                var unregisterErrorCode = instance.Unregister();
                if (unregisterErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    ServiceContainer.Get<NLog.Logger>().Debug($"Impossible to unregister command: {instance.CommandName}, ewErrorCode: {unregisterErrorCode}");
                    success = false;
                    // A command that fails to unregister stays in the list, so a later call can
                    // retry it.
                    continue;
                }
                listOfCommandRegistered.Remove(instance);
            }

            return success;
        }

        private EwErrorCode RegisterListAbstractCommands(IEnumerable<Type> listOfCommands)
        {
            if (!listOfCommands.Any())
                return EwErrorCode.EW_NO_ERROR;

            //need to instanciate all command before ordering them
            List<AbstractCommand> instanciatedCommandList = new List<AbstractCommand>();
            foreach (var command in listOfCommands)
            {
                instanciatedCommandList.Add(Activator.CreateInstance(command) as AbstractCommand);
            }

            // Lower CreationOrder registers first. OrderBy is stable, so ties keep the order in
            // which the types were found.
            foreach (AbstractCommand instance in instanciatedCommandList.OrderBy(command => command.CreationOrder))
            {
                EwErrorCode registerErrorCode = instance.Register();
                if (registerErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    ServiceContainer.Get<NLog.Logger>().Error($"Impossible to register command: {instance.CommandName}, ewErrorCode: {registerErrorCode}");
                    // Commands already registered in this call stay tracked, so the caller can
                    // unregister them.
                    return registerErrorCode;
                }
                listOfCommandRegistered.Add(instance);
            }

            return EwErrorCode.EW_NO_ERROR;
        }

        private void RefreshMainRibbonBar()
        {
            EwRibbonX ribbonX = ServiceContainer.Get<EwApplicationX>().getEwRibbon(out EwErrorCode ewErrorCode);
            // A missing ribbon is not treated as an error, and registration continues.
            if (ribbonX == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
                return;
            ribbonX.recalcLayout();
        }
    }
}
