/*
 * BririlinException pairs the technical message and inner exception with a separate text for
 * display. NotPermitException adds the permission kind. Its shorter constructor fills the display
 * text with a prompt run through Language.translateText.
 */
using System;
using mySystem.util;

namespace bririlin.unity.util
{
	public class BririlinException : Exception
	{
		protected string displayMessage_;
		
		public BririlinException(
			string message, 
			string displayMessage,
			Exception exception) 
			: base(message, exception) 
		{
			displayMessage_ = displayMessage;
		}
		
		public string DisplayMessage
		{
			get
			{
				return displayMessage_;
			}
		}
	}

	public class NotPermitException : BririlinException
	{
		public enum PermissionType {
			Storage,
		}
		
		private PermissionType type_;
		
		public NotPermitException(
			PermissionType type, 
			string message,
			string displayMessage,
			Exception exception) 
			: base(message, displayMessage, exception) 
		{
			type_ = type;
		}

		public NotPermitException(
			PermissionType type, 
			string message,
			Exception exception) 
			: base(message, string.Empty, exception) 
		{
			type_ = type;
			displayMessage_ = Language.translateText("请在应用设置画面将「应用权限」全部打开并重新启动。");
		}

		public PermissionType Type
		{
			get
			{
				return type_;
			}
		}
		
		/// <summary>
		/// When an inner exception is present, its text replaces this exception's own.
		/// </summary>
		public override string ToString ()
		{
			if (InnerException != null)
			{
				return InnerException.ToString();
			}
			
			return base.ToString();
		}
	}
}
