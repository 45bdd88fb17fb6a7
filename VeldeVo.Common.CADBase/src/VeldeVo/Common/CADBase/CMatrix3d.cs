using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.CADBase;

public partial class CMatrix3d : IDisposable
{
	/// <summary>
	/// Owned native matrix of 128 bytes, a 4x4 grid of doubles.
	/// </summary>
	internal unsafe AcGeMatrix3d* m_pImp;

	/// <summary>
	/// Every access builds a new identity matrix that the caller owns and must dispose.
	/// </summary>
	public static CMatrix3d kIdentity => new CMatrix3d();

	public unsafe CMatrix3d()
	{
		AcGeMatrix3d* matrix = null;
		AcGeMatrix3d* block = null;
		// constructed marks that allocation and construction finished; if matrix3dCTOR throws,
		// finally frees the raw block so it does not leak.
		bool constructed = false;
		try
		{
			block = (AcGeMatrix3d*)Module1.@new(128uL);
			if (block != null)
			{
				matrix = Module1.matrix3dCTOR(block);
				constructed = true;
			}
			else
			{
				// When allocation returns null, the pointer stays null and setToIdentity below
				// receives null.
				matrix = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete(block, 128uL);
			}
		}
		m_pImp = matrix;
		// Forces the identity state regardless of what the native constructor left.
		Module1.matrix3dSetToIdentity(matrix);
	}

	private unsafe void ReleaseImp()
	{
		Module1.delete(m_pImp, 128uL);
		m_pImp = null;
	}

	public unsafe void setToIdentity()
	{
		Module1.matrix3dSetToIdentity(m_pImp);
	}

	/// <summary>
	/// Returns a new matrix equal to mat1 times mat2; neither operand is changed, and the result
	/// should be disposed. One that cannot be, such as the unnamed a * b in a * b * c, is freed by
	/// the finalizer.
	/// </summary>
	public static unsafe CMatrix3d operator *(CMatrix3d mat1, CMatrix3d mat2)
	{
		CMatrix3d cMatrix3d = new CMatrix3d();
		Module1.matrix3dSetToProduct(cMatrix3d.m_pImp, mat1.m_pImp, mat2.m_pImp);
		// An unnamed operand must not be finalized while its native matrix is read.
		GC.KeepAlive(mat1);
		GC.KeepAlive(mat2);
		return cMatrix3d;
	}

	/// <summary>
	/// Order matters: preMultBy applies leftSide as leftSide times this, while postMultBy gives
	/// this times rightSide.
	/// </summary>
	public unsafe void preMultBy(CMatrix3d leftSide)
	{
		Module1.matrix3dPreMultBy(m_pImp, leftSide.m_pImp);
	}

	public unsafe void postMultBy(CMatrix3d rightSide)
	{
		Module1.matrix3dPostMultBy(m_pImp, rightSide.m_pImp);
	}

	public unsafe void setToProduct(CMatrix3d mat1, CMatrix3d mat2)
	{
		Module1.matrix3dSetToProduct(m_pImp, mat1.m_pImp, mat2.m_pImp);
	}

	public unsafe void invert()
	{
		Module1.matrix3dInvert(m_pImp);
	}

	public unsafe void transposeIt()
	{
		Module1.matrix3dTransposeIt(m_pImp);
	}

	/// <summary>
	/// Unlike the other setters, this leaves the current matrix unchanged and returns a new matrix
	/// built from a copy of it.
	/// </summary>
	public unsafe CMatrix3d setCoordSystem(CPoint3d origin, CVector3d xAxis, CVector3d yAxis, CVector3d zAxis)
	{
		CMatrix3d cMatrix3d = new CMatrix3d(this);
		Module1.matrix3dSetCoordSystem(cMatrix3d.m_pImp, origin.m_pImp, xAxis.m_pImp, yAxis.m_pImp, zAxis.m_pImp);
		return cMatrix3d;
	}

	public unsafe void getCoordSystem(CPoint3d origin, CVector3d xAxis, CVector3d yAxis, CVector3d zAxis)
	{
		Module1.matrix3dGetCoordSystem(m_pImp, origin.m_pImp, xAxis.m_pImp, yAxis.m_pImp, zAxis.m_pImp);
	}

	public unsafe void setToTranslation(CVector3d vec)
	{
		Module1.matrix3dSetToTranslation(m_pImp, vec.m_pImp);
	}

	public unsafe void setToRotation(double angle, CVector3d axis, CPoint3d center)
	{
		Module1.matrix3dSetToRotation(m_pImp, angle, axis.m_pImp, center.m_pImp);
	}

	public unsafe void setToScaling(double scaleAll, CPoint3d center)
	{
		Module1.matrix3dSetToScaling(m_pImp, scaleAll, center.m_pImp);
	}

	public unsafe void setToMirroring(CLine3d line)
	{
		Module1.matrix3dSetToMirroring(m_pImp, line.m_pImp);
	}

	public unsafe void setToMirroring(CPoint3d pnt)
	{
		Module1.matrix3dSetToMirroring(m_pImp, pnt.m_pImp);
	}

	public unsafe void setToMirroring(CPlane pln)
	{
		Module1.matrix3dSetToMirroring(m_pImp, pln.m_pImp);
	}

	public unsafe void setToProjection(CPlane projectionPlane, CVector3d projectDir)
	{
		Module1.matrix3dSetToProjection(m_pImp, projectionPlane.m_pImp, projectDir.m_pImp);
	}

	public unsafe void setToAlignCoordSys(CPoint3d fromOrigin, CVector3d fromXAxis, CVector3d fromYAxis, CVector3d fromZAxis, CPoint3d toOrigin, CVector3d toXAxis, CVector3d toYAxis, CVector3d toZAxis)
	{
		Module1.matrix3dSetToAlignCoordSys(m_pImp, fromOrigin.m_pImp, fromXAxis.m_pImp, fromYAxis.m_pImp, fromZAxis.m_pImp, toOrigin.m_pImp, toXAxis.m_pImp, toYAxis.m_pImp, toZAxis.m_pImp);
	}

	public unsafe void setToWorldToPlane(CPlane plane)
	{
		Module1.matrix3dSetToWorldToPlane(m_pImp, plane.m_pImp);
	}

	public unsafe void setToWorldToPlane(CVector3d normal)
	{
		Module1.matrix3dSetToWorldToPlane(m_pImp, normal.m_pImp);
	}

	public unsafe void setToPlaneToWorld(CPlane plane)
	{
		Module1.matrix3dSetToPlaneToWorld(m_pImp, plane.m_pImp);
	}

	public unsafe void setToPlaneToWorld(CVector3d normal)
	{
		Module1.matrix3dSetToPlaneToWorld(m_pImp, normal.m_pImp);
	}

	public unsafe double scale()
	{
		return Module1.matrix3dScale(m_pImp);
	}

	public unsafe double norm()
	{
		return Module1.matrix3dNorm(m_pImp);
	}

	/// <summary>
	/// Native memory is freed on both paths: by Dispose, or by the finalizer for a matrix that was
	/// never disposed, such as an unnamed product.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		ReleaseImp();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}

	~CMatrix3d()
	{
		Dispose(disposing: false);
	}
}
