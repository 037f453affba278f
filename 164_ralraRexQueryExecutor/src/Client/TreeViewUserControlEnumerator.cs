namespace ralraRex.QueryExecutor.Client
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;

	public partial class TreeViewUserControl<T>
	{
		/// <summary>
		/// Реализация перечислителя <see cref="IEnumerator{T}" /> для узла результирующего дерева <see cref="TreeNode" />
		/// </summary>
		private class TreeViewUserControlEnumerator : IEnumerator<TreeNode>
		{
			private readonly TreeNode _originalNode;
			private TreeNode _currentNode;

			/// <summary>
			/// Создает и инициализирует экземпляр класса <see cref="TreeViewUserControlEnumerator" />
			/// </summary>
			/// <param name="node">Узел дерева</param>
			public TreeViewUserControlEnumerator(TreeNode node)
			{
				this._originalNode = node;
			}

			/// <summary>
			/// Освобождает все ресурсы, используемые текущим экземпляром класса <see cref="TreeViewUserControlEnumerator" />
			/// </summary>
			public void Dispose()
			{
				// Освобождение ресурсов не требуется
			}

			/// <summary>
			/// Сброс перечислителя
			/// </summary>
			public void Reset()
			{
				// Сброс не требуется
			}

			/// <summary>
			/// Возвращает текущий элемент коллекции перечислителя
			/// </summary>
			object System.Collections.IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}

			/// <summary>
			/// Возвращает узел дерева <see cref="TreeNode" />
			/// </summary>
			public TreeNode Current
			{
				get
				{
					return this._currentNode;
				}
			}

			/// <summary>
			/// Переход к следующему элементу коллекции перечислителя
			/// </summary>
			/// <returns>Возвращает <b>true</b>, если переход возможен, иначе - <b>false</b></returns>
			public bool MoveNext()
			{
				// The walk is circular: it stops when it comes back to the starting node, which is
				// reported last.
				if (this._originalNode == null ||
					this._currentNode == this._originalNode)
				{
					return false;
				}

				if (this._currentNode == null)
				{
					this._currentNode = this._originalNode;
				}

				// Depth first: children come before the next sibling.
				if (this._currentNode.Nodes.Count > 0)
				{
					this._currentNode = this._currentNode.Nodes[0];
					return true;
				}

				var nextNode = this._currentNode.NextNode;
				if (nextNode != null)
				{
					this._currentNode = nextNode;
					return true;
				}

				while (true)
				{
					var parent = this._currentNode.Parent;
					if (parent == null)
					{
						// When it climbs past the last top-level node, the walk wraps around to
						// the first node of the tree.
						this._currentNode = this._currentNode.TreeView.Nodes[0];
						return true;
					}

					nextNode = parent.NextNode;
					if (nextNode != null)
					{
						this._currentNode = nextNode;
						return true;
					}

					// With no next sibling it keeps climbing until an ancestor has a next sibling.
					this._currentNode = parent;
				}
			}
		}
	}
}
