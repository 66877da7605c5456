/*
 * Holds promotion data, also storing it directly as mainDataSource.
 */
using System.Collections;

namespace pririto.storage {
	public class PromotionsModel : DefaultModel {
		
		public PromotionsModel() {}
		public PromotionsModel(IDictionary data) : base(data) {
			mainDataSource = data;
		}
		
	}
}
