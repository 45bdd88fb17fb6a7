/*
 * Wraps a native vector kept in a 24-byte block at m_pImp, the size of three doubles; each method
 * passes that pointer and its arguments' pointers to a Module1 function, either changing this
 * vector in place or returning a number. The block is freed only through Dispose(true), which
 * calls ReleaseImp.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

namespace VeldeVo.Common.CADBase;

public partial class CVector3d : IDisposable
{
	internal unsafe AcGeVector3d* m_pImp;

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
	/// Each of these four properties builds a new vector on every read, which the caller must
	/// dispose; kIdentity is (1, 1, 1), not a unit axis.
	/// </summary>
	public static CVector3d kIdentity => new CVector3d(1.0, 1.0, 1.0);

	public static CVector3d kXAxis => new CVector3d(1.0, 0.0, 0.0);

	public static CVector3d kYAxis => new CVector3d(0.0, 1.0, 0.0);

	public static CVector3d kZAxis => new CVector3d(0.0, 0.0, 1.0);

	public unsafe void transformBy(CMatrix3d leftSide)
	{
		Module1.vectorTransfomby(m_pImp, leftSide.m_pImp);
	}

	public unsafe void rotateBy(double ang, CVector3d axis)
	{
		Module1.vectorRotateby(m_pImp, ang, axis.m_pImp);
	}

	public unsafe void mirror(CVector3d normalToPlane)
	{
		Module1.vectorMirr(m_pImp, normalToPlane.m_pImp);
	}

	public unsafe void setToProduct(CMatrix3d mat, CVector3d vec)
	{
		Module1.vectorSetToProduct(m_pImp, mat.m_pImp, vec.m_pImp);
	}

	public unsafe double angleTo(CVector3d vec, CVector3d refVec)
	{
		return Module1.vectorAngleTo(m_pImp, vec.m_pImp, refVec.m_pImp);
	}

	public unsafe double angleTo(CVector3d vec)
	{
		return Module1.vectorAngleTo(m_pImp, vec.m_pImp);
	}

	/// <summary>
	/// The plane's native pointer is cast to AcGePlanarEnt* for the native call.
	/// </summary>
	public unsafe double angleOnPlane(CPlane pln)
	{
		return Module1.vectorAngleOnPlane(m_pImp, (AcGePlanarEnt*)pln.m_pImp);
	}

	public unsafe double length()
	{
		return Module1.vectorLength(m_pImp);
	}

	/// <summary>
	/// Valid only until Dispose frees the block and nulls m_pImp.
	/// </summary>
	public unsafe void* GetBuffer()
	{
		return m_pImp;
	}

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
