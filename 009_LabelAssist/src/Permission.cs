namespace LabelAssist
{
	///<summary>
	/// Permission class holds all the flags about 
	/// what range of permission we have for the currently logged in user
	///</summary>
	public class Permission
	{
		/// <summary>
		/// Each flag is one bit, so the values must stay distinct powers of two to share one int.
		/// All eight together make 0xFF.
		/// </summary>
		protected const int AddLabelFlag= 0x00001;
		protected const int AddCustomerFlag= 0x00002;
		protected const int AddProductFlag= 0x00004;
		protected const int LabelPrintFlag= 0x00008;

		protected const int UpdateLabelFlag= 0x00010;
		protected const int UpdateCustomerFlag= 0x00020;
		protected const int UpdateProductFlag= 0x00040;
		/// <summary>
		/// 0x000080 equals 0x80, the eighth bit; the extra zero does not change the value.
		/// </summary>
		protected const int LPSStatusFlag = 0x000080;

		public bool AddLabel = false;
		public bool AddCustomer = false;
		public bool AddProduct = false;
		public bool Printing = false;
		public bool UpdateLabel = false;
		public bool UpdateCustomer = false;
		public bool UpdateProduct = false;
		public bool LPSStatus = false;

		public bool IsAdmin = false;

		public string Username = string.Empty;

		public string UserID = string.Empty;

		public Permission(){}
		
		/// <summary>
		/// Set permission by the role permission, include role permission and user permission.
		/// </summary>
		/// <param name="iPermission"></param>
		public void SetMaskPermission(int iPermission) {
			// Any bits above 0x80 are ignored.
			AddLabel = ((iPermission & AddLabelFlag) > 0);
			AddCustomer = ((iPermission & AddCustomerFlag) > 0);
			AddProduct = ((iPermission & AddProductFlag) > 0);
			Printing = ((iPermission & LabelPrintFlag) > 0);
			UpdateLabel = ((iPermission & UpdateLabelFlag) > 0);
			UpdateCustomer = ((iPermission & UpdateCustomerFlag) > 0);
			UpdateProduct = ((iPermission & UpdateProductFlag) > 0);
			LPSStatus = ((iPermission & LPSStatusFlag) > 0);

			// IsAdmin is only set to true here, never cleared. A later call with a smaller mask
			// leaves it true. 0xFF sets it; 0x7F does not.
			if (AddLabel && AddCustomer && AddProduct && Printing && 
				UpdateLabel && UpdateCustomer && UpdateProduct && LPSStatus)
				IsAdmin = true;
		}

		/// <summary>
		/// Get a integer role mask by the permission.
		/// </summary>
		/// <returns></returns>
		public int GetMaskPermission() {
			// IsAdmin is not encoded. SetMaskPermission(0xFF) followed by this returns 0xFF again.
			int iMask = 0;
			if (AddLabel)
				iMask |= AddLabelFlag;
			if (AddCustomer)
				iMask |= AddCustomerFlag;
			if (AddProduct)
				iMask |= AddProductFlag;
			if (Printing)
				iMask |= LabelPrintFlag;
			if (UpdateLabel)
				iMask |= UpdateLabelFlag;
			if (UpdateCustomer)
				iMask |= UpdateCustomerFlag;
			if (UpdateProduct)
				iMask |= UpdateProductFlag;
			if (LPSStatus)
				iMask |= LPSStatusFlag;
			return iMask;
		}
	}
}
