/*
 * Turns a value into an IPinDirection. For a port, it reads either the view direction or the
 * signal direction and copies that into the In, Out and Reference flags of a new PinDirection. The
 * constructor fixes which of the two is read. Apply builds the result and hands the flag setting
 * to the TransferDirection overload that matches the enum type it read.
 */
using System;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    public class PinDirectionFunctor<T> : DisposableBase, IFunctor<T, IPinDirection>
    {
        /// <summary>
        /// Fixed at construction: true reads IPort.ViewDirection, false reads IPort.Direction.
        /// </summary>
        private bool m_UseViewDirection;

        public bool UseViewDirection
        {
            get
            {
                return this.m_UseViewDirection;
            }
        }

        public PinDirectionFunctor(bool useViewDirection)
        {
            this.m_UseViewDirection = useViewDirection;
        }

        public void TransferDirection(PinDirection pD, PortDirection sD)
        {
            switch (sD)
            {
                case PortDirection.In:
                case PortDirection.Out:
                    // In and Out share one branch, and each flag is set by comparison. For
                    // example, In gives IsIn true and IsOut false.
                    pD.IsIn = sD == PortDirection.In;
                    pD.IsOut = sD == PortDirection.Out;
                    break;
                case PortDirection.InOut:
                    pD.IsIn = true;
                    pD.IsOut = true;
                    break;
                // Ext sets only IsReference and leaves IsIn and IsOut untouched. Enum values with
                // no case leave pD as it was.
                case PortDirection.Ext:
                    pD.IsReference = true;
                    break;
            }
        }

        public void TransferDirection(PinDirection pD, SignalDirection sD)
        {
            switch (sD)
            {
                case SignalDirection.In:
                case SignalDirection.Out:
                    pD.IsIn = sD == SignalDirection.In;
                    pD.IsOut = sD == SignalDirection.Out;
                    break;
                // Bidirectional is treated exactly like InOut, so both flags are set.
                case SignalDirection.Bidirectional:
                case SignalDirection.InOut:
                    pD.IsIn = true;
                    pD.IsOut = true;
                    break;
                case SignalDirection.Ext:
                    pD.IsReference = true;
                    break;
            }
        }

        public IPinDirection Apply(T t)
        {
            // Values that are not IPort get this fresh PinDirection back with no flags set here.
            PinDirection pD = new PinDirection();
            if (t is IPort port)
            {
                if (this.m_UseViewDirection)
                {
                    // If reading the direction throws, the exception is swallowed and this InOut
                    // default remains, so the pin is reported as both in and out.
                    PortDirection sD = PortDirection.InOut;
                    try
                    {
                        sD = port.ViewDirection;
                    }
                    catch (Exception)
                    {
                    }
                    this.TransferDirection(pD, sD);
                }
                else
                {
                    SignalDirection sD = SignalDirection.InOut;
                    try
                    {
                        sD = port.Direction;
                    }
                    catch (Exception)
                    {
                    }
                    this.TransferDirection(pD, sD);
                }
            }
            return pD;
        }
    }
}
