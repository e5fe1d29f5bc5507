// The messages of this plugin import the message bar namespace of the message handler
// interfaces; none of its types is used here, so the namespace is only declared.
namespace torneTec.Common.MessageHandlerInterfaces.MessageBar
{
}
