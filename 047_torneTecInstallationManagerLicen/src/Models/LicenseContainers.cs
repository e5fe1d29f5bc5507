/*
 * Keeps the last collected licence containers of this computer and of the LAN in five observable
 * collections behind a lazily created singleton. Refresh gathers containers through the
 * CmContainer lookup calls in Collect, either on the calling thread or on a background operation.
 * Apply then sorts the results into the collections and raises one PropertyChanged for all
 * properties. A failed background collection is logged and leaves the collections as they were.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.SessionManager;
using torneTec.SessionManager.Licensing;

namespace torneTec.InstallationManager.Licensing.Models
{
    /// <summary>
    /// The torneTec licence containers of this computer and of the LAN, as last collected. A
    /// refresh collects them on a background operation and then raises PropertyChanged once.
    /// </summary>
    internal sealed class LicenseContainers : INotifyPropertyChanged
    {
        private static LicenseContainers instance;

        private LicenseContainers()
        {
        }

        internal static LicenseContainers Instance => instance ?? (instance = new LicenseContainers());

        internal ObservableCollection<CmContainer> LocalTornetecAct { get; } = new ObservableCollection<CmContainer>();

        internal ObservableCollection<CmContainer> LocalTornetecDongles { get; } = new ObservableCollection<CmContainer>();

        internal ObservableCollection<CmContainer> LocalBorrowContainers { get; } = new ObservableCollection<CmContainer>();

        internal ObservableCollection<CmContainer> LanTornetecAct { get; } = new ObservableCollection<CmContainer>();

        internal ObservableCollection<CmContainer> LanTornetecDongles { get; } = new ObservableCollection<CmContainer>();

        /// <summary>
        /// Builds a new collection on each access, so adding to or removing from the result does
        /// not reach the three source collections.
        /// </summary>
        internal ObservableCollection<CmContainer> AllLocalContainers => new ObservableCollection<CmContainer>(LocalTornetecAct.Concat(LocalTornetecDongles).Concat(LocalBorrowContainers));

        /// <summary>
        /// AllLocalContainers is copied when this getter runs, while the LAN collections are
        /// concatenated lazily and read when the result is enumerated.
        /// </summary>
        internal IEnumerable<CmContainer> AllContainers => AllLocalContainers.Concat(LanTornetecAct).Concat(LanTornetecDongles);

        /// <summary>
        /// Once Apply sets these flags, they never return to false.
        /// </summary>
        internal bool LocalContainersCollected { get; private set; }

        internal bool LanContainersCollected { get; private set; }

        internal void RefreshAll(bool synchronous)
        {
            Refresh(CmContainerLocation.LanAndLocal, synchronous);
        }

        /// <summary>
        /// Collects the containers of the location again; synchronous runs it on the calling thread.
        /// </summary>
        internal void Refresh(CmContainerLocation location, bool synchronous)
        {
            if (synchronous)
            {
                // Collecting and filling both run on the caller's thread, so the observable
                // collections also change on that thread.
                Apply(location, Collect(location));
                return;
            }

            BackgroundOperationLauncher.Instance.StartOperation("Scanning license containers...", false, false,
                (sender, args) => args.Result = Collect(location), null,
                (sender, args) =>
                {
                    // On error, args.Result is not read and Apply is skipped.
                    if (args.Error != null)
                    {
                        SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, args.Error, nameof(Refresh));
                        return;
                    }

                    Apply(location, (List<CmContainer>[])args.Result);
                }, null);
        }

        /// <summary>
        /// [local act, local dongles, LAN act, LAN dongles]; a list is null when the location does not cover it.
        /// </summary>
        private static List<CmContainer>[] Collect(CmContainerLocation location)
        {
            // Remote covers only the LAN, Local only this computer, and any other value both; for
            // example, Local gives [list, list, null, null].
            bool local = location != CmContainerLocation.Remote;
            bool lan = location != CmContainerLocation.Local;
            return new[]
            {
                local ? CmContainer.GetLocalActContainers().Select(info => new CmContainer(info)).ToList() : null,
                local ? CmContainer.GetLocalDongles().Select(info => new CmContainer(info)).ToList() : null,
                lan ? CmContainer.GetLanActContainers().Select(info => new CmContainer(info)).ToList() : null,
                lan ? CmContainer.GetLanDongles().Select(info => new CmContainer(info)).ToList() : null,
            };
        }

        private void Apply(CmContainerLocation location, List<CmContainer>[] containers)
        {
            // Only slots 0 and 2 are tested, because Collect fills slot 1 together with slot 0 and
            // slot 3 together with slot 2.
            if (containers[0] != null)
            {
                Fill(LocalTornetecAct, containers[0].Where(container => container.IsTornetecContainer));
                // Local borrow containers come from the local act results, not from the dongle
                // results.
                Fill(LocalBorrowContainers, containers[0].Where(container => container.IsTornetecBorrowContainer));
                Fill(LocalTornetecDongles, containers[1].Where(container => container.IsTornetecContainer));
                LocalContainersCollected = true;
            }

            if (containers[2] != null)
            {
                Fill(LanTornetecAct, containers[2].Where(container => container.IsTornetecContainer));
                Fill(LanTornetecDongles, containers[3].Where(container => container.IsTornetecContainer));
                LanContainersCollected = true;
            }

            // An empty property name tells bindings that all properties of the object changed.
            OnPropertyChanged(string.Empty);
        }

        private static void Fill(ObservableCollection<CmContainer> target, IEnumerable<CmContainer> containers)
        {
            // The target is emptied before it is refilled, so containers that are no longer
            // present disappear.
            target.Clear();
            target.AddRange(containers);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
