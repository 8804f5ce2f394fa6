/*
 * Pairs an AreaID with a DeliveryAreaID as two plain integers, set through the constructor or the
 * properties.
 */
namespace BrineRio.Entity
{
	public class DeliveryAreaList
	{
		private int areaIDField;
		private int deliveryAreaIDField;

		public DeliveryAreaList()
		{
		}

		/// <summary>
		/// Both parameters are int, so argument order matters.
		/// </summary>
		public DeliveryAreaList(int areaID, int deliveryAreaID)
		{
			this.areaIDField = areaID;
			this.deliveryAreaIDField = deliveryAreaID;
		}

		public int AreaID { 
			get { return this.areaIDField; } 
			set { this.areaIDField = value; }
		}
		
		public int DeliveryAreaID { 
			get { return this.deliveryAreaIDField; } 
			set { this.deliveryAreaIDField = value; }
		}
	}
}
