/*
 * Wraps a native point kept in a 24-byte block, the size of three doubles, at m_pImp; each method
 * passes that pointer and its arguments' pointers to a Module1 function, changing this point in
 * place or returning a value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.CADBase;

public partial class CPoint3d : IDisposable
{
	internal unsafe AcGePoint3d* m_pImp;

	/// <summary>
	/// Nulls m_pImp after the delete so the object holds no address of freed memory.
	/// </summary>
	private unsafe void ReleaseImp()
	{
		Module1.delete(m_pImp, 24uL);
		m_pImp = null;
	}

	/// <summary>
	/// Reads and writes the first double of the native block directly.
	/// </summary>
	public unsafe double x
	{
		get
		{
			return *(double*)m_pImp;
		}
		set
		{
			*(double*)m_pImp = value;
		}
	}

	/// <summary>
	/// Builds a new point on every read; the caller owns and disposes it.
	/// </summary>
	public static CPoint3d kOrigin => new CPoint3d(0.0, 0.0, 0.0);

	public unsafe void setToProduct(CMatrix3d mat, CPoint3d pnt)
	{
		Module1.pointSetToProduct(m_pImp, mat.m_pImp, pnt.m_pImp);
	}

	public unsafe void transformBy(CMatrix3d leftSide)
	{
		Module1.pointTransfomBy(m_pImp, leftSide.m_pImp);
	}

	public unsafe void rotateBy(double angle, CVector3d vec, CPoint3d wrtPoint)
	{
		Module1.pointRotateBy(m_pImp, angle, vec.m_pImp, wrtPoint.m_pImp);
	}

	public unsafe void mirror(CPlane pln)
	{
		Module1.pointMirr(m_pImp, pln.m_pImp);
	}

	public unsafe void scaleBy(double scaleFactor, CPoint3d wrtPoint)
	{
		Module1.pointScaleBy(m_pImp, scaleFactor, wrtPoint.m_pImp);
	}

	public unsafe void setToSum(CPoint3d pnt, CVector3d vec)
	{
		Module1.pointSetToSum(m_pImp, pnt.m_pImp, vec.m_pImp);
	}

	public unsafe double distanceTo(CPoint3d pnt)
	{
		return Module1.pointDistanceTo(m_pImp, pnt.m_pImp);
	}

	/// <summary>
	/// The address is valid only until Dispose frees the block.
	/// </summary>
	public unsafe void* GetBuffer()
	{
		return m_pImp;
	}

	/// <summary>
	/// A call with disposing false frees nothing.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseImp();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}
