/*
 * Handler delegate taking a sender and EventArgs for uninitialize-object notifications.
 */
using System;

namespace torneTec.ConfigurationDesk.ViewManager
{
    public delegate void UninitializeObjectHandler(object sender, EventArgs e);
}
