// Init.cs imports torneTec.Common.TreeView, the namespace of the tree view menus whose items the
// licence table names by the staticEnv "torneTec.Common.TreeView"; no assembly of this code base
// declares it, so it is declared here (Init uses no type of it).
namespace torneTec.Common.TreeView
{
}
