/*
 * Shows one check box per goods attribute and exposes the checked set as a combined flag value.
 * The constructor adds the boxes in the sorted order of EsAttribute.Attributes, and Value reads
 * and writes them by index, so Controls[i] must stay the box for Attributes[i]. Each box change
 * raises ValueChanged.
 */
using System;
using System.Windows.Forms;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models;
namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views
{
	/// <summary>
	/// 商品属性流布局容器
	/// </summary>
	public class EsAttributesFlowLayoutPanel : FlowLayoutPanel
	{
		/// <summary>
		/// 构造商品属性流布局容器
		/// </summary>
		public EsAttributesFlowLayoutPanel()
		{
			foreach (EsAttribute attribute in EsAttribute.Attributes)
			{
				CheckBox checkBox = new CheckBox()
									{
										Text = attribute.DisplayName,
										Padding = new Padding(0),
										Margin = new Padding(0),
										Checked = false
									};

				// Every toggle raises ValueChanged, including toggles made by the Value setter,
				// once per box that actually changes.
				checkBox.CheckedChanged += CheckedChanged;
				this.Controls.Add(checkBox);
			}

			this.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
		}

		/// <summary>
		/// 商品属性选中状态发生变化的事件处理
		/// </summary>
		/// <param name="sender">商品属性选中状态发生变化的事件源</param>
		/// <param name="eventArgs">事件参数</param>
		private void CheckedChanged(object sender, EventArgs eventArgs)
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// 商品属性选中状态发生变化的事件
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// 商品属性值
		/// </summary>
		public int Value
		{
			get
			{
				int result = 0;
				// Ids of checked boxes are OR-ed together: checking the boxes for Ids 1 and 4
				// gives 5.
				for (int i = 0; i < EsAttribute.Attributes.Length; i++)
				{
					if (((CheckBox)Controls[i]).Checked)
					{
						result |= EsAttribute.Attributes[i].Id;
					}
				}
				return result;
			}
			set
			{
				// A box is checked only when all bits of its Id are set, so value 5 checks Ids 1
				// and 4 and clears 2.
				for (int i = 0; i < EsAttribute.Attributes.Length; i++)
				{
					((CheckBox)Controls[i]).Checked = (EsAttribute.Attributes[i].Id == (value & EsAttribute.Attributes[i].Id));
				}
			}
		}
	}
}
