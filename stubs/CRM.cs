// STAND-IN: the CRM module's service request and request type, as the module calls them; not the CRM module.
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.CRM
{
	/// <summary>
	/// A service request type; key 1 is the empty "none" type.
	/// </summary>
	public class ServiceRequestType
	{
		public int RequestTypeKey { get; set; } = 1;
		public string RequestType { get; set; } = NullDefault.StringDefault;
		public string RequestDescription { get; set; } = NullDefault.StringDefault;

		/// <summary>
		/// Loads the request type whose code is RequestType.
		/// </summary>
		public Result LoadByID()
		{
			DBOperativeCollection l_objOperatives = new DBOperativeCollection();
			l_objOperatives.Add(new IDOperativeByCommonID("CRM", "ServiceRequestType.RequestType", ComparisonOperator.EqualTo, RequestType));
			return Database.LoadFirst(this, l_objOperatives);
		}
	}

	public interface IServiceRequest : IComponent
	{
		ServiceRequestType RequestType { get; }
	}

	public class ServiceRequest : IServiceRequest
	{
		public ServiceRequestType RequestType { get; } = new ServiceRequestType();
	}
}
