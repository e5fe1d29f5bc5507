/*
 * Wraps a native licensing backend loaded through P/Invoke and reports whether one runtime license
 * can currently be used. The constructor creates a native object and keeps its handle in lCookie.
 * Initialize checks that the backend DLL exists in the application bin directory and stores the
 * RuntimeLicenseViewModel. IsAvailable then initializes the native object once with the license
 * name, version and location, asks whether it is valid, and records the error text and two error
 * flags. Callers must call Initialize before IsAvailable and call Dispose when finished, which
 * destroys the native object.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using torneTec.SessionManagerGUI.LicenseInfoView;
using torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.LicenseLifeAccessor
{
    public class FlexNetLifeAccessor : IDisposable
    {
        #region imports

        /// <summary>
        /// Each import is bound by export ordinal ("#n") rather than by name, and every call after
        /// CreateNLObject passes the lCookie handle it returned.
        /// </summary>
        [DllImport("CmnDSNLBackendx86.dll", EntryPoint = "#1", CharSet = CharSet.Unicode)]
        private static extern int CreateNLObject();

        [DllImport("CmnDSNLBackendx86.dll", EntryPoint = "#2", CharSet = CharSet.Unicode)]
        private static extern bool DestroyNLObject(int lCookie);

        /// <summary>
        /// Uses CharSet.Ansi, so the name, version and location strings are marshalled as ANSI,
        /// unlike the other imports.
        /// </summary>
        [DllImport("CmnDSNLBackendx86.dll", EntryPoint = "#3", CharSet = CharSet.Ansi)]
        private static extern bool InitializeNLObject(
                                            int lCookie,
                                            string sName, string sVersion, int iUnused, string sLocation, int iUnused2);

        /// <summary>
        /// A return of 0 means valid; IsAvailable treats every nonzero value as a failure code.
        /// </summary>
        [DllImport("CmnDSNLBackendx86.dll", EntryPoint = "#6", CharSet = CharSet.Unicode)]
        private static extern int NLObjectProbablyValid(int lCookie);

        /// <summary>
        /// Returns a pointer to a native ANSI string, which IsAvailable reads with
        /// Marshal.PtrToStringAnsi; nothing here frees it.
        /// </summary>
        [DllImport("CmnDSNLBackendx86.dll", EntryPoint = "#8", CharSet = CharSet.Unicode)]
        private static extern IntPtr NLObjectLastError(int lCookie);

        #endregion imports

        #region private

        /// <summary>
        /// Stays false until Initialize finds the backend DLL on disk; while false, IsAvailable
        /// makes no native call and returns null.
        /// </summary>
        private bool flexNetAvailable = false;
        /// <summary>
        /// Handle to the native object; 0 means there is no object to destroy, which is also the
        /// state after a failed CreateNLObject or after Dispose.
        /// </summary>
        private int lCookie;
        private bool disposed;
        /// <summary>
        /// Set only by IsAvailable after the native initialization; once true, Initialize returns
        /// false and no longer replaces the stored license.
        /// </summary>
        private bool initialized = false;
        private RuntimeLicenseViewModel runtimeLicense;
        #endregion private

        #region ctor/dtor
        /// <summary>
        /// Clears the error state first so that the properties are defined even when native
        /// creation fails. A load or entry-point failure is logged and leaves lCookie at 0.
        /// </summary>
        public FlexNetLifeAccessor()
        {
            this.IsErrorCannotConnectLicenseServer = false;
            this.IsErrorLicenseServerDown = false;
            this.Error = "";

            try
            {
                lCookie = CreateNLObject();
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("FlexNetLifeAccessor: CreateNLObject failed.", ex);
                flexNetAvailable = false;
            }
        }

        /// <summary>
        /// Destroys the native object during finalization if Dispose was never called.
        /// </summary>
        ~FlexNetLifeAccessor()
        {
            Dispose(false);
        }
        #endregion ctor

        #region methods

        /// <summary>
        /// Returns true and stores the license on each call made before the first IsAvailable.
        /// After that it returns false and changes nothing.
        /// </summary>
        public bool Initialize(RuntimeLicenseViewModel runtimeLicense)
        {
            if (!initialized)
            {
                try
                {
                    string installDir = ApplicationState.Instance.AppDirBin;
                    installDir = Path.Combine(installDir,
                       "CmnDSNLBackendx86.dll");
                    // The DLL's presence in AppDirBin alone decides whether IsAvailable queries
                    // the backend; an exception while building the path also counts as
                    // unavailable.
                    flexNetAvailable = File.Exists(installDir);
                }
                catch (Exception ex)
                {
                    MessageHandler.Instance.WriteExceptionToLog("Initializing the FlexNetLifeAccessor failed.", ex);
                    flexNetAvailable = false;
                }
                // The license is stored even when the DLL is missing, so Name, Version and
                // Location still work.
                this.runtimeLicense = runtimeLicense;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads Name, Version and Location before the inner try block, so calling this before
        /// Initialize throws instead of returning null. The result is true when the license is
        /// valid and null otherwise; false is never returned.
        /// </summary>
        public bool? IsAvailable()
        {
            return IsAvailable(this.Name, this.Version, this.Location);
        }

        /// <summary>
        /// Check license availability with the underlying FlexNet system.
        /// </summary>
        private bool? IsAvailable(string name, string version, string location)
        {

            if (flexNetAvailable)
            {
                try
                {
                    bool ret;
                    this.Error = "";
                    // The native object is initialized only on the first call, with that call's
                    // name, version and location. Later changes to the stored license are not
                    // passed to the backend.
                    if (!initialized)
                    {

                        ret = InitializeNLObject(lCookie, name, version, 0, location, 0);
                        initialized = true;
                    }
                    int nRet = NLObjectProbablyValid(lCookie);
                    if (nRet != 0)
                    {
                        this.Error = Marshal.PtrToStringAnsi(NLObjectLastError(lCookie));
                        // A code of -15 sets IsErrorCannotConnectLicenseServer and -96 sets
                        // IsErrorLicenseServerDown; other nonzero codes only fill Error. The flags
                        // are reset only in the constructor, so they stay true on later calls.
                        if (nRet == -15)
                        {
                            this.IsErrorCannotConnectLicenseServer = true;
                        }
                        else if (nRet == -96)
                        {
                            this.IsErrorLicenseServerDown = true;
                        }
                        MessageHandler.Instance.WriteToLog(
                            $"FlexNetLifeAccessor: IsAvailable failed. {this.Error}");
                        return null;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    MessageHandler.Instance.WriteExceptionToLog("FlexNetLifeAccessor: IsAvailable failed.", ex);
                    return null;
                }
            }

            return null;

        }

        #endregion methods

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The native object is destroyed whether disposing is true or false. Zeroing lCookie stops
        /// a later finalizer run or a second Dispose from destroying it again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            disposed = true;

            if (lCookie != 0)
            {
                bool retd = DestroyNLObject(lCookie);
                lCookie = 0;
            }
        }
        #endregion /IDisposable Members

        #region properties

        /// <summary>
        /// Name, Version and Location read the license stored by Initialize and throw
        /// NullReferenceException before it is set.
        /// </summary>
        public string Name { get { return this.runtimeLicense.LicenseName; } }

        public string Version { get { return this.runtimeLicense.Version; } }

        public string Location { get { return this.runtimeLicense.Location; } }

        public string Error { get; private set; }

        public bool IsErrorLicenseServerDown { get; private set; }

        public bool IsErrorCannotConnectLicenseServer { get; private set; }

        #endregion properties
    }
}
