using System;
namespace evnerel.fusion
{
	/// <summary>``This method is not yet implemented.``
	/// 
	/// This exception is thrown for methods that are not yet implemented. If
	/// you see this exception please contact EVNEREL.
	/// </summary>
	
	public class UnimplementedError:System.Exception
	{
		/// <param name="msg">An error message. 
		/// </param>
		public UnimplementedError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary> ``A fatal error has occurred internally.``
	/// 
	/// This exception is thrown if an invariant has been violated or
	/// similar. If you see this exception please contact EVNEREL support.
	/// </summary>
	public class FatalError:System.Exception
	{
		/// <param name="msg">An error message. 
		/// </param>
		public FatalError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``An unexpected error took place.``
	/// 
	/// This exception is thrown when an unexpected error takes place. This
	/// exception should not be caught, but the error should be fixed in user
	/// code since it is caused by programming errors.
	/// </summary>
	public class UnexpectedError:System.Exception
	{
		/// <param name="e">An exception. 
		/// </param>
		public UnexpectedError(FusionException e):base(e.ToString())
		{
		}
		/// <param name="msg">An error message. 
		/// </param>
		public UnexpectedError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Sparse matrix construction failed due to inconsistent blocks.``
	/// 
	/// A sparse matrix was constructed from list of lists where the specified
	/// blocks are not consistent. A common cause is that a row has a block
	/// with an unknown number of columns.
	/// </summary>
	public class SparseFormatError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public SparseFormatError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Attempted to get solution values from undefined solution.``
	/// 
	/// Thrown when attempting to get solution values from an undefined
	/// solution.
	/// </summary>
	public class SolutionError:FusionException
	{
		/// <summary>
		/// Used when no detail is given, so the message is never empty.
		/// </summary>
		public SolutionError():base("Solution is invalid or undefined")
		{
		}
		
		/// <param name="msg">A string with extra information. 
		/// </param>
		public SolutionError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Reshape or slice failed due to out of bounds.``
	/// 
	/// Attempt to extract a subsequence or submatrix from an object failed
	/// due to the given range is illegal or nonsensical.
	/// </summary>
	public class SliceError:FusionRuntimeException
	{
		/// <summary>
		/// Default message for a slice failure without further detail.
		/// </summary>
		public SliceError():base("Invalid slice range")
		{
		}
		
		/// <param name="msg">An error message. 
		/// </param>
		public SliceError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary> ``Invalid set definition.``
	/// 
	/// An invalid set was defined like a :atm:`RangeDomain` with
	/// negative dimensions.
	/// </summary>
	public class SetDefinitionError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public SetDefinitionError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary> ``Optimizer reported an error.``
	/// 
	/// Thrown if an error is reported by the optimizer
	/// when solving the problem.
	/// </summary>
	public class OptimizeError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public OptimizeError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary> ``Invalid name.``
	/// 
	/// The model contained a reference to a model item with undefined or
	/// duplicate name.
	/// </summary>
	public class NameError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public NameError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary> ``A runtime error related to the model took place.``
	/// 
	/// This exception is thrown when a runtime error related to the
	/// current model occurs.
	/// 
	/// .. Note::
	/// 
	/// Inspect the ``value`` member for failure details.
	/// </summary>
	public class ModelError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public ModelError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Optimization failed due to invalid matrix.``
	/// 
	/// An invalid matrix expression was found during optimization when
	/// streaming the model through the optimizer API.
	/// </summary>
	public class MatrixError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public MatrixError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``An invalid dimension was specified.``
	/// 
	/// A dimension was specified as a value which is not a nonnegative
	/// integer.
	/// </summary>
	public class DimensionError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public DimensionError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Invalid length of an argument.``
	/// 
	/// An argument was specified with a length which causes the operation
	/// to fail.
	/// </summary>
	public class LengthError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public LengthError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Out of bounds.``
	/// 
	/// An argument or a derived value was outside acceptable range.
	/// </summary>
	public class RangeError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public RangeError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary> ``Invalid index.``
	/// 
	/// An invalid index was used in an expression. This typically means
	/// accessing a nonexistent item of an expression or similar, or an
	/// index-based operation like dot-product of sparse matrices of
	/// incompatible index sets.
	/// </summary>
	public class IndexError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public IndexError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Invalid value in domain.``
	/// 
	/// An parameter was specified which is outside the domain allowed by a
	/// domain.
	/// 
	/// Typically thrown if a malformed number is used in a
	/// :class:`~Domain`.
	/// </summary>
	public class DomainError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public DomainError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Failure to convert a value``
	/// 
	/// Failed to convert a value, this typically happens if e.g. the value is
	/// a string that is not a proper representation of a number.
	/// 
	/// .. Note::
	/// 
	/// Inspect the ``value`` member for failure details.
	/// </summary>
	public class ValueConversionError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public ValueConversionError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Invalid or incorrectly used parameter.``
	/// 
	/// Typically thrown when trying to access an invalid parameter or
	/// parameter item.
	/// </summary>
	public class ParameterError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public ParameterError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Invalid expression.``
	/// 
	/// Typically thrown when referring to expression shapes that disallow a
	/// given operation.
	/// </summary>
	public class ExpressionError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public ExpressionError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``File Input/Output error.``
	/// 
	/// Thrown if a file could not be opened for reading or writing, or reading or writing failed for a reason such as I/O error, full disk or similar.
	/// </summary>
	public class IOError:FusionRuntimeException
	{
		/// <param name="msg">An error message. 
		/// </param>
		public IOError(System.String msg):base(msg)
		{
		}
	}
	
	/// <summary>``Fusion runtime Error.``
	/// 
	/// An error occurred while executing the program. Please inspect the
	/// ``value`` attribute for further information.
	/// </summary>
	public class FusionRuntimeException:System.Exception
	{
		/// <summary>
		/// FusionRuntimeException and FusionException both derive directly from System.Exception,
		/// so a catch for one does not catch the other. The message is kept separately for
		/// ToString.
		/// </summary>
		public FusionRuntimeException(System.String msg_):base(msg_)
		
		{
			Msg = msg_;
		}
		
		
		/// <summary>
		/// Returns only the message, without the type name or stack trace that
		/// System.Exception.ToString would add.
		/// </summary>
		public override System.String ToString()
		{
			return Msg;
		}
		
		private System.String Msg;
	}
	
	
	/// <summary>``Fusion API exception.``
	/// 
	/// An error occurred while executing the program. Please inspect the
	/// ``value`` attribute for further information.
	/// </summary>
	public class FusionException:System.Exception
	{
		/// <param name="msg_">
		/// </param>
		public FusionException(System.String msg_):base(msg_)
		
		{
			// This is the checked-style sibling of FusionRuntimeException; SolutionError and the
			// UnexpectedError wrapper use it.
			Msg = msg_;
		}
		
		
		/// <summary>
		/// Like FusionRuntimeException, this returns just the message.
		/// UnexpectedError(FusionException) therefore copies only that text.
		/// </summary>
		public override System.String ToString()
		{
			return Msg;
		}
		
		private System.String Msg;
	}
}
