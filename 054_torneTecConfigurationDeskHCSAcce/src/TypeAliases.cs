// The message context that MessageWrapper.CreateContext hands out, under the name this part uses.
global using IContext = torneTec.Common.MessageHandler.MessageWrapper.MessageContext;
