/*
 * Menu action that switches a signal chain to the left and right pin forests named forestName,
 * returning false when the chain does not implement ISignalChainManipulator<object>.
 */
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.SignalChain;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;

namespace torneTec.ConfigurationDesk.HCSAccess.SignalChain
{
	public static class SignalChainMenuItems
	{
		#region MenuItem actions for objects of type ISignalChain<>

		public static bool SetSignalChainForest(ISignalChain<object> sC, string forestName)
		{
			ISignalChainManipulator<object> sCM = sC as ISignalChainManipulator<object>;
			if(sCM == null)
				return false;
			sCM.SetLeftRightPinForests(DataModel.GetLeftPinForest(forestName), DataModel.GetRightPinForest(forestName));
			return true;
		}

		#endregion
	}
}
