/*
 * Manages the collection of configured platforms for COM scripts. Platforms are created by type
 * with Add or AddWithCustomName, found and checked through an object index, removed one at a time
 * or all at once, counted and enumerated.
 */
using torneTec.Common.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// IPmPlatforms Interface
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true), Description("IPmPlatforms Interface")]
    public interface IPmPlatforms
    {
        int Count
        {
            [Description("Returns the number of platforms in the collection.")]
            get;
        }

        [Description("property _NewEnum")]
        IEnumerator GetEnumerator();

        [Description("Removes a platform from the collection.")]
        void Remove(object Index);

        /// <summary>
        /// RemoveAll reports its outcome as a bool, while Remove returns nothing.
        /// </summary>
        [Description("Remove all platforms from the collection.")]
        bool RemoveAll();

        /// <summary>
        /// The result is Object marshaled as an IDispatch pointer, so one signature serves every
        /// PlatformType. The script then calls the returned platform's members by late binding.
        /// </summary>
        [Description("Creates a new platform of specified type and adds the new platform to the collection.")]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        Object Add(PlatformType PlatformType);

        [Description("Creates a new platform of specified type and adds the new platform to the collection.")]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        Object AddWithCustomName(PlatformType PlatformType,
                          string PlatformName);

        /// <summary>
        /// Item and Contains both take an Object index, which arrives from scripts as a VARIANT of
        /// any kind.
        /// </summary>
        [Description("Returns a platform from the collection")]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        Object Item(Object Index);

        [Description("Returns true if platform exist.")]
        bool Contains(Object Index);

        /// <summary>
        /// Takes the same Object index type as Contains and returns a bool.
        /// </summary>
        [Description("Returns true if platform exist.")]
        bool AddExistingPlatform(Object Index);
    }
}
