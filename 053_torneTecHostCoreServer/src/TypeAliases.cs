// Names the files of this part use for types that the message handler and 005 declare under
// another name.
global using BlockModification = torneTec.HostCoreServer.SystemConfiguration.BlockModifications;
global using IContext = torneTec.Common.MessageHandler.MessageWrapper.MessageContext;
