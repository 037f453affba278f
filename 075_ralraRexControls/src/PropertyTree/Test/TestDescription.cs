/*
 * Sample types and a sample description tree for exercising the property tree controls. ObjectA
 * and its nested ObjectAItem both expose Name, Description and a get-only Items collection created
 * in the constructor, so items can nest. TestDescription is a NodeContainer mapped to Object, so
 * every bound object passes its type check. Beneath it, one Node maps ObjectA's Name and Items. A
 * container mapped to ObjectB maps IntValue and holds a further Node that maps IntValue again on
 * the same type.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ralraRex.Controls.PropertyTree.Test
{
	public class ObjectA
	{
		public class ObjectAItem
		{
			#region Fields

			private string name;
			private string description;
			private ObjectAItemCollection items;

			#endregion
			public ObjectAItem()
			{
				name = string.Empty;
				description = string.Empty;
				items = new ObjectAItemCollection();
			}
            #region Properties
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                }
            }
            
            public string Description
            {
                get
                {
                    return description;
                }
                set
                {
                    description = value;
                }
            }

            public ObjectAItemCollection Items
            {
                get
                {
                    return items;
                }
            }
            #endregion
		}
		
		public class ObjectAItemCollection : System.Collections.CollectionBase
		{
			public ObjectAItem this[int index] 
			{ 
				
				get
				{
					return List[index] as ObjectAItem;
				}
				set
				{
					List[index] = value;
				}
			}

			public void AddRange(ObjectAItem[] items)
			{
				// Adds straight to InnerList, so CollectionBase's OnValidate and OnInsert hooks
				// are not run for these items.
				this.InnerList.AddRange(items);
			}
			public int Add(ObjectAItem item)
			{
				return List.Add(item);
			}
		}
		#region Fields

		private string name;
		private string description;
		private ObjectAItemCollection items;

		#endregion		
		public ObjectA()
		{
			name = string.Empty;
			description = string.Empty;
			items = new ObjectAItemCollection();
		}
        #region Properties
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public ObjectAItemCollection Items
        {
            get
            {
                return items;
            }
        }
        #endregion
	}

	public class ObjectB
	{
		/// <summary>
		/// Always reads 0 and ignores writes.
		/// </summary>
		public int IntValue
		{
			get
			{
				return 0;
			}
			set
			{
				
			}
		}
	}

	public class TestDescription : NodeContainer
	{
		public TestDescription()
		{
			// Mapping to Object lets every source object pass the root's type test; the root
			// itself maps no properties.
			Mapper = new NodeMapper(this, typeof(Object));

			Node nodeLevel_1 = new Node();
			nodeLevel_1.Name = "Test mapping of ObjectA";
			nodeLevel_1.Mapper = new NodeMapper(nodeLevel_1, typeof(ObjectA));
				
			nodeLevel_1.Mapper.Properties.Add("Name");	
			// Items holds a list, so selecting it in PropertyTreeView sends that list to the
			// details view.
			nodeLevel_1.Mapper.Properties.Add("Items");
			Nodes.Add(nodeLevel_1);



			// simple node container level 2
			NodeContainer nodeContainerLevel_2 = new NodeContainer();
			nodeContainerLevel_2.Name = "Test mapping of ObjectB";
			
			nodeContainerLevel_2.Mapper = new NodeMapper(nodeContainerLevel_2, typeof(ObjectB));
		
			// simple node level 3
			Node nodeLevel_3 = new Node();
			nodeLevel_3.Name = "Test mapping of ObjectB with subnodes Level 1";

			// Reuses the container's mapped type, so this node matches exactly the objects the
			// container matches.
			nodeLevel_3.Mapper = new NodeMapper(nodeLevel_3, nodeContainerLevel_2.Mapper.MappingType);
			
			
			nodeLevel_3.Mapper.Properties.Add("IntValue");			
			nodeContainerLevel_2.Nodes.Add(nodeLevel_3);

			// BindNode lists a node's mapped properties before its sub-descriptions, whatever
			// order they were added in.
			nodeContainerLevel_2.Mapper.Properties.Add("IntValue");			
			Nodes.Add(nodeContainerLevel_2);					
		}

	}
}
