/*
 * Keeps a stack of transforms in which each pushed matrix is composed with the current top, so the
 * top holds the combined transform. An empty stack reads as identity. The cached inverse is
 * cleared on each change. MatrixGuard pushes when it is created and pops on Dispose, and skips
 * both for identity.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace evdelix.javax.microedition.lcdui {
	public class MatrixStack
	{
		private List<Matrix> stack = new List<Matrix>(16);
		private Matrix? invert = null;

		public void push(Matrix matrix) {
			invert = null;
			// Because XNA uses row vectors, the new matrix is applied first and the enclosing
			// transforms after it.
			stack.Add(matrix * get());
		}

		public Matrix pop() {
			invert = null;
			int stackCount = stack.Count - 1;
			Matrix p = stack[stackCount];
			stack.RemoveAt(stackCount);
			return p;
		}

		public Matrix get()
		{
			if (stack.Count == 0) {
				return Matrix.Identity;
			}
			return stack[stack.Count-1];
		}

		public void clear() {
			invert = null;
			if (stack.Count > 0) stack.Clear();
		}

		public Matrix getInvert()
		{
			return (Matrix)(invert ?? (invert = Matrix.Invert(get())));
		}

		public MatrixGuard with(Matrix matrix) {
			return new MatrixGuard(this,matrix);
		}
	}

	public class MatrixGuard : IDisposable {
		private MatrixStack stack;
		private bool isIdentical;

		internal MatrixGuard(MatrixStack stack, Matrix matrix) {
			this.stack = stack;
			if (matrix != Matrix.Identity) {
				stack.push(matrix);
			} else {
				isIdentical = true;
			}
		}

		public void Dispose() {
			if (!isIdentical) stack.pop();
		}
	}
}
