/*
 * Stand-in for the outside Sobriety.Geometry library, which no package registry serves. It holds
 * only the members that this project calls; the rest of the library is not rebuilt.
 */
namespace Sobriety.Geometry
{
	/// <summary>
	/// A point in two dimensions.
	/// </summary>
	public struct Point2<T>
	{
		public T X;
		public T Y;

		public Point2 (T x, T y)
		{
			X = x;
			Y = y;
		}
	}

	/// <summary>
	/// A point in three dimensions.
	/// </summary>
	public struct Point3<T>
	{
		public T X;
		public T Y;
		public T Z;

		public Point3 (T x, T y, T z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}

	/// <summary>
	/// A size in two dimensions.
	/// </summary>
	public struct Size2<T>
	{
		public T Width;
		public T Height;

		public Size2 (T width, T height)
		{
			Width = width;
			Height = height;
		}
	}

	/// <summary>
	/// A vector in two dimensions.
	/// </summary>
	public struct Vector2<T>
	{
		public T X;
		public T Y;
	}

	/// <summary>
	/// A vector in three dimensions.
	/// </summary>
	public struct Vector3<T>
	{
		public T X;
		public T Y;
		public T Z;
	}

	/// <summary>
	/// An axis-aligned rectangle.
	/// </summary>
	public struct Rect2<T>
	{
		public T X;
		public T Y;
		public T Width;
		public T Height;
	}

	/// <summary>
	/// A dense matrix stored row by row.
	/// </summary>
	public class Matrix<T>
	{
		private readonly T[] m_data;

		public Matrix (int rows, int columns)
		{
			Rows = rows;
			Columns = columns;
			m_data = new T[rows * columns];
		}

		public int Rows { get; }

		public int Columns { get; }

		public T this[int row, int column] {
			get { return m_data[row * Columns + column]; }
			set { m_data[row * Columns + column] = value; }
		}
	}
}
