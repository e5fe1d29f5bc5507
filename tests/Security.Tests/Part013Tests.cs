/*
 * Checks what Init.Apply sets up after the licence set factory has been registered as a service,
 * as the start does. One test shows it installs the solution creation functor and a type factory
 * that builds objects from qualified names. The other shows that, without a licence, the menu gate
 * refuses some menu items before their Click handlers run and raises a licence message for each,
 * while ungated items still run.
 */
using System;
using System.Collections.Generic;
using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.GUIDataStructures.Menus;
using torneTec.Common.LicenseSet;
using torneTec.Common.ServiceProvider;
using torneTec.Common.ServiceProviderInterfaces;
using torneTec.ConfigurationDesk.Initialize;
using Xunit;

namespace Security.Tests
{
    // Init.Apply sets the process-wide solution creator (shared with Part015/022/025/066) and the
    // menu licence gate, which stays in force, so these run one after the other with them.
    [Collection("CfgDeskSolution")]
    public class Part013Tests
    {
        // The starter's part: the licence set factory is a service of the ServiceProvider.
        private static void ApplyAsTheStartDoes()
        {
            // The factory is registered before Apply, which needs it as a service.
            new ServiceProvider().RegisterService(new LicenseSetFactory(), typeof(ILicenseSetFactory).GUID);
            Init.Apply();
        }

        [Fact]
        public void ApplyRegistersTheSolutionCreatorAndTheTypeFactory()
        {
            // Cleared first so that the check below shows this Apply set the functor.
            CfgDeskSolution.CfgDeskSolutionCreationFunctor = null;
            ApplyAsTheStartDoes();
            Assert.NotNull(CfgDeskSolution.CfgDeskSolutionCreationFunctor);
            Assert.NotNull(CfgDeskSolution.Create(null).DataAccessAspect);
            // Only type and assembly of a qualified name count, each trimmed.
            Assert.IsType<ServiceProvider>(TypeFactories.ExtendedFactory.CreateObjectQualified<ISpServiceProvider>(
                "torneTec.Common.ServiceProvider.ServiceProvider, torneTec.Common.ServiceProvider, Version=1.0.0.0", true));
            // A null assembly name is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => TypeFactories.Factory.CreateObjectFromAssembly<object>(null, "x", true));
        }

        [Fact]
        public void WithoutLicenceAGatedMenuItemIsRefusedAndTheLicenceMessageRaised()
        {
            List<LicenseMessageEventArgs> messages = new List<LicenseMessageEventArgs>();
            EventHandler<LicenseMessageEventArgs> handler = (s, e) => messages.Add(e);
            List<string> ran = new List<string>();
            // The second argument selects the gate: zoom and refresh are gated and copy is not.
            GeneralMenuItem zoom = new GeneralMenuItem("Zoom", "WorkingAreaController.AddZoomMenu", "");
            zoom.Click += delegate { ran.Add("Zoom"); };
            GeneralMenuItem refresh = new GeneralMenuItem("&Refresh", "Channellist", "");
            refresh.Click += delegate { ran.Add("Refresh"); };
            GeneralMenuItem copy = new GeneralMenuItem("Copy", "AddCopyMenuItem", "");
            copy.Click += delegate { ran.Add("Copy"); };
            try
            {
                ApplyAsTheStartDoes();
                // The licence helper is static and outlives the test, so the handler is removed in
                // finally.
                HcsProviderLicenseHelper.LicenseHelper.LicenseMessage += handler;
                zoom.PerformClick();
                refresh.PerformClick();
                copy.PerformClick();
            }
            finally
            {
                HcsProviderLicenseHelper.LicenseHelper.LicenseMessage -= handler;
            }

            // Only the ungated item ran; the two gated items each raised a message instead.
            Assert.Equal(new[] { "Copy" }, ran);
            Assert.Equal(2, messages.Count);
            // Zoom needs the implementation licence and none is held.
            Assert.Equal(LicenseMessageRequest.ImplementationLicenseNotAvailableError, messages[0].RequestedMessage);
            Assert.Equal(OneOfRequiredLicenses.Implementation, messages[0].RequiredLicense);
            Assert.Equal(OneOfRequiredLicenses.None, messages[0].CurrentLicense);
            Assert.Equal("Zoom", messages[0].MenuText);
            // Refresh is refused for the configuration licence.
            Assert.Equal(LicenseMessageRequest.ConfigurationLicenseNotAvailableError, messages[1].RequestedMessage);
            Assert.Equal(CfgDeskLicense.None, HcsProviderLicenseHelper.LicenseHelper.CurrentLicense);
        }
    }
}
