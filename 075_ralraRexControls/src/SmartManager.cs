/*
 * Walks a form's controls and drives every ISmartControl it finds: loading a business object's
 * properties into them, saving them back, clearing them, switching them to read-only, or asking
 * whether any was edited. ControlList flattens the control tree into one list, stepping through
 * panels, group boxes, tab controls and DevExpress group controls. The other methods then match
 * each control's DataMember, and for ISmartControlId its DataMemberId, against property names on
 * the item's runtime type.
 */
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ralraRex.Interfaces;
using System.Reflection;

namespace ralraRex.Controls
{
	/// <summary>
	/// Zusammenfassung für SmartManager.
	/// </summary>
	public class SmartManager
	{
		
		public SmartManager()
		{
		}
		
		public static ArrayList ControlList(Form form)
		{
			// Depth 0 means the whole tree is searched.
			return ControlList(form,0);
		}
		
		public static ArrayList ControlList(Form form,int maxLevel)
		{
			ArrayList list = new ArrayList();
			
			ControlListRec(list,form.Controls,0,maxLevel);
			
			return list;
		}

		public static void ControlListRec(ArrayList items,Control.ControlCollection controls,int level)
		{
			// This overload limits the search to three nesting levels.
			ControlListRec(items,controls,level,3);
		}
		
		public static void ControlListRec(ArrayList items,Control.ControlCollection controls,int level,int maxLevel)
		{
			if (controls == null)
				return;

			// A maxLevel of 0 or less means no depth limit.
			if (maxLevel > 0 && level > maxLevel)
				return;

			// Containers are replaced by their children and never listed themselves, while any
			// other control, user controls such as SmartComboBox included, is listed without
			// visiting its children. Tab pages derive from Panel, so a TabControl's pages are
			// entered too. With maxLevel 1, the form's own controls are level 0 and a panel's
			// contents level 1, but a nested panel's contents at level 2 are skipped.
			foreach(Control ctrl in controls)
			{
				
				Panel panel		= ctrl as Panel;
				GroupBox gBox	= ctrl as GroupBox;
				TabControl tab	= ctrl as TabControl;
				GroupControl gr = ctrl as GroupControl;
				
				if (panel != null)
					ControlListRec(items,panel.Controls,level+1,maxLevel);
				else if (gBox != null)
					ControlListRec(items,gBox.Controls,level+1,maxLevel);
				else if (tab != null)
					ControlListRec(items,tab.Controls,level+1,maxLevel);
				else if (gr != null)
					ControlListRec(items,gr.Controls,level+1,maxLevel);
				else
					items.Add(ctrl);
			}
		}

		public static bool Changed(Form form)
		{
			ArrayList list = ControlList(form);
			
			foreach(object obj in list)
			{
				ISmartControl ctrl = obj as ISmartControl;
				// Stops at the first control reporting a change.
				if (ctrl != null && ctrl.IsChanged)
					return true;
			}
			
			return false;
		}
		
		public static bool SetReadOnly(Form form,bool val)
		{
			ArrayList list = ControlList(form);
			
			foreach(object obj in list)
			{
				ISmartControl ctrl = obj as ISmartControl;
				if (ctrl != null)
					ctrl.ReadOnly = val;
			}
			
			// The result is always false.
			return false;
		}
		
		public static void Load(Form form,object item)
		{
			Load(form,item,0);
		}

		public static void Load(Form form,object item,int maxLevel)
		{
			// A null item leaves every control unchanged.
			if (item == null)
				return;
								
			ArrayList list = ControlList(form,maxLevel);
			
			foreach(object obj in list)
			{
				ISmartControl ctrl = obj as ISmartControl;
				
				if (ctrl != null && ctrl.DataMember != null)
				{
					// Properties are found by exact, case-sensitive name on the item's runtime
					// type; a control whose name matches nothing is skipped.
					PropertyInfo prop = item.GetType().GetProperty(ctrl.DataMember);
					if (prop != null)
						ctrl.Property2Value(item,prop);
				}

				// The id binding is checked separately, so one control can be filled from both a
				// DataMember and a DataMemberId property, with the id pass running second.
				ISmartControlId ctrlId = obj as ISmartControlId;
				if (ctrlId != null  &&  ctrlId.DataMemberId != null)
				{
					PropertyInfo prop = item.GetType().GetProperty(ctrlId.DataMemberId);
					if (prop != null)
						ctrlId.Property2ValueId(item,prop);
				}
			}
		}
		
		public static void Save(Form form,object item)
		{
			if (item == null)
				return;
			
			// Unlike Load, Save takes no depth parameter and always searches the whole tree.
			ArrayList list = ControlList(form);
			
			foreach(object obj in list)
			{
				ISmartControl ctrl = obj as ISmartControl;
				if (ctrl != null && ctrl.DataMember != null)
				{
					PropertyInfo prop = item.GetType().GetProperty(ctrl.DataMember);
					if (prop != null)
						ctrl.Value2Property(item,prop);
				}

				ISmartControlId ctrlId = obj as ISmartControlId;
				if (ctrlId != null && ctrlId.DataMemberId != null)
				{
					PropertyInfo prop = item.GetType().GetProperty(ctrlId.DataMemberId);
					if (prop != null)
						ctrlId.ValueId2Property(item,prop);
				}
			}
		}
		
		public static void Clear(Form form)
		{
			ArrayList list = ControlList(form);
			
			foreach(object obj in list)
			{
				ISmartControl ctrl = obj as ISmartControl;
				// Every smart control is cleared, whether or not it has a DataMember.
				if (ctrl != null)
					ctrl.Clear();
			}
		}		
		
	}
}
