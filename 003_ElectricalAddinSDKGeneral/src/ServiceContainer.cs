using System;
using System.Collections.Generic;
using System.Reflection;

namespace ElectricalAddinSDK.General
{
    /// <summary>
    /// Simple IoC container to storage instances of Classes.Use this carefully because its using Static variables which means that is declared in memory for ALL the AddIn Execution
    /// </summary>
    public sealed class ServiceContainer
    {
        #region Fields
        private static Lazy<ServiceContainer> lazy = new Lazy<ServiceContainer>(() => new ServiceContainer());
        private readonly HashSet<string> listOfCommonTypes = new HashSet<string>();
        private System.Collections.Specialized.OrderedDictionary container = new System.Collections.Specialized.OrderedDictionary();
        #endregion Fields

        #region Properties

        /// <summary>
        /// Instance from <see cref="ServiceContainer"/> (Singleton).
        /// </summary>
        public static ServiceContainer Instance => lazy.Value;

        #endregion Properties

        ~ServiceContainer()
        {
            // The finalizer disposes and clears every stored object, shared ones included.
            Reset(true);
        }

        #region Methods

        /// <summary>
        /// Get the service of the Type given.
        /// </summary>
        /// <typeparam name="T">Class or interface type</typeparam>
        /// <returns>Stored T reference</returns>
        public static T Get<T>() where T : class
        {
            return GetFromType(typeof(T)) as T;
        }


       

        /// <summary>
        /// Get the service of the Type given.
        /// </summary>
        /// <param name="searchedType">Class or interface type</param>
        /// <returns>Stored object reference</returns>
        public static object GetFromType(Type searchedType)
        {
            try
            {

                string typeName = searchedType.FullName;
                // Shared types are keyed by the bare full name and are checked first, so a shared
                // entry hides any per-add-in entry of the same type.
                if (Instance.listOfCommonTypes.Contains(typeName))
                {
                    foreach (System.Collections.DictionaryEntry item in Instance.container)
                    {
                        if (((string)item.Key) == typeName)
                        {
                            return item.Value;
                        }
                    }
                }

                var addinAssembly = GetAddinAssembly();
                if (addinAssembly == null)
                {
                    foreach (System.Collections.DictionaryEntry item in Instance.container)
                    {
                        // With no add-in on the stack, the type part before the comma that
                        // follows it is compared (a generic type's name holds commas of its own),
                        // so the first matching entry in insertion order is returned, whichever
                        // add-in stored it.
                        if (((string)item.Key).StartsWith(typeName + ",", StringComparison.Ordinal))
                        {
                            return item.Value;
                        }
                    }
                    return null;
                }
                string classType = typeName + "," + addinAssembly.FullName;
                foreach (System.Collections.DictionaryEntry item in Instance.container)
                {
                    if (((string)item.Key) == classType)
                    {
                        return item.Value;
                    }
                }
                return null;
            }
            catch (Exception)
            {
                // Any failure, such as a null type, yields null instead of throwing, just like a
                // type that was never registered.
                return null;
            }
        }

        /// <summary>
        /// Register a static class instance.
        /// </summary>
        /// <typeparam name="TService">Interface type for TService</typeparam>
        /// <param name="instanceToStore">The object instance</param>
        /// <param name="updateIfExist">if true, update the instance when the key already exist</param>
        public static void RegisterSharedInstance<TService>(TService instanceToStore, bool updateIfExist = false) where TService : class
        {
            // HashSet.Add returns false when the type is already shared, so a repeat registration
            // is ignored unless updateIfExist is set or a reset has removed the stored instance.
            // The type is marked shared before storing, so RegisterTypedInstance takes the shared
            // branch.
            if (Instance.listOfCommonTypes.Add(typeof(TService).FullName) || !Instance.container.Contains(typeof(TService).FullName) || updateIfExist)
            {
                RegisterTypedInstance(instanceToStore, typeof(TService), updateIfExist);
            }
        }

        /// <summary>
        /// Register a static class instance.
        /// </summary>
        /// <param name="instanceToStore">The object instance</param>
        /// <param name="type">Type used as a reference to the instance</param>
        /// <param name="updateIfExist">if true, update the instance when the key already exist</param>
        public static void RegisterSharedTypedInstance(object instanceToStore, Type type, bool updateIfExist = false)
        {
            if (Instance.listOfCommonTypes.Add(type.FullName) || !Instance.container.Contains(type.FullName) || updateIfExist)
            {
                RegisterTypedInstance(instanceToStore, type, updateIfExist);
            }
        }

        /// <summary>
        /// Store a class instance.
        /// </summary>
        /// <typeparam name="TService">Interface type for TService</typeparam>
        /// <param name="instanceToStore">The object instance</param>
        /// <param name="updateIfExist">if true, update the instance when the key already exist</param>
        public static void RegisterInstance<TService>(TService instanceToStore, bool updateIfExist = false) where TService : class
        {
            RegisterTypedInstance(instanceToStore, typeof(TService), updateIfExist);
        }

        /// <summary>
        /// Store a class instance.
        /// </summary>
        /// <param name="instanceToStore">The object instance</param>
        /// <param name="type">Type who reference the instance</param>
        /// <param name="updateIfExist">if true, update the instance when the key already exist</param>
        public static void RegisterTypedInstance(object instanceToStore, Type type, bool updateIfExist = false)
        {
            string classType = type.FullName;
            if (Instance.listOfCommonTypes.Contains(classType))
            {
                // A shared instance is only replaced when updateIfExist is true.
                if (!Instance.container.Contains(classType) || updateIfExist)
                {
                    Instance.container[classType] = instanceToStore;
                }
            }
            else
            {
                Assembly addinAssembly = GetAddinAssembly();
                // When no add-in assembly is found on the stack, a non-shared instance is not
                // stored at all.
                if (addinAssembly == null)
                    return;
                classType = classType + "," + addinAssembly.FullName;
                // A per-add-in entry is always overwritten, whatever updateIfExist says.
                if (Instance.container.Contains(classType))
                {
                    Instance.container[classType] = instanceToStore;
                    return;
                }
                Instance.container.Add(classType, instanceToStore);
            }
        }

        /// <summary>
        /// Dispose all registered objects
        /// </summary>
        public void Reset(bool resetAll = false)
        {
            if (resetAll)
            {
                // A full reset disposes and removes every entry, but listOfCommonTypes is kept, so
                // those type names still count as shared afterwards.
                foreach (var item in Instance.container.Values)
                {
                    if (item is System.IDisposable disposableItem)
                    {
                        disposableItem.Dispose();
                    }
                }

                Instance.container.Clear();
                return;
            }
            Assembly addinAssembly = GetAddinAssembly();
            string[] keys = new string[Instance.container.Keys.Count];
            // The keys are copied first so that entries can be removed later without changing the
            // collection being read.
            Instance.container.Keys.CopyTo(keys, 0);
            List<string> listOfDisposableObjects = new List<string>();
            if (addinAssembly != null)
            {
                for (int i = Instance.container.Count - 1; i >= 0; i--)
                {
                    string item = keys[i];
                    // The key ends with "," and the assembly full name, so only entries stored by
                    // the calling add-in are selected, not those of an add-in whose name ends the
                    // same way.
                    if (item.EndsWith("," + addinAssembly.FullName, StringComparison.Ordinal))
                    {
                        listOfDisposableObjects.Add(item);
                    }
                }
            }
            // Shared entries are disposed only when every remaining key belongs either to this
            // add-in or to the shared set, which means the calling add-in is the last user.
            if (listOfDisposableObjects.Count + listOfCommonTypes.Count == Instance.container.Keys.Count)
            {
                listOfDisposableObjects.AddRange(listOfCommonTypes);
            }
            listOfDisposableObjects.ForEach(key =>
            {
                // A key from listOfCommonTypes may never have been stored. OrderedDictionary
                // returns null for a missing key, so the is-check skips it and Remove does
                // nothing.
                if (Instance.container[key] is System.IDisposable disposableItem)
                {
                    disposableItem.Dispose();
                }
                Instance.container.Remove(key);
            });
        }
        #endregion Methods

        #region Utility

        /// <summary>
        /// Gets the add-in assembly from the current stack frame.
        /// </summary>
        /// <returns>The add-in assembly, or null if not found.</returns>
        private static Assembly GetAddinAssembly()
        {
            try
            {
                // We're looping through the Stack Frames to get access to the base method
                foreach (var frame in new System.Diagnostics.StackTrace().GetFrames())
                {
                    if (frame.GetMethod().ReflectedType != null)
                    {
                        var assembly = frame.GetMethod().ReflectedType.Assembly;

                        // Skip framework and core assemblies
                        string assemblyName = assembly.GetName().Name;
                        if (assemblyName != "ElectricalAddinSDK" && assemblyName != "ElbeRex" && assemblyName != "mscorlib"
                            && !assemblyName.StartsWith("System."))
                        {
                            return assembly;
                        }
                    }
                }
            }
            catch (System.NullReferenceException ex)
            {
                Console.WriteLine("There was a problem getting Add-in Assembly from this dll: " + ex.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine("There was a problem getting Add-in Assembly from this dll: " + ex.Message);
            }

            // Null means no add-in frame was found or the walk failed. Callers then fall back to
            // type-only lookup, or skip storing.
            return null;
        }

        #endregion

    }
}
