// Stand-in for the client of the classification-system server (a sign-in service that cannot be had here),
// with the DTOs that server would send.
using System;
using System.Collections.Generic;
using System.Security;
using Tallenex.InfiniBim.ClassifierAPI.DTO;
using Tallenex.InfiniBim.ClassifierAPI.Exceptions;

namespace Tallenex.InfiniBim.ClassifierAPI
{
	public class Api
	{
		/// <summary>
		/// Accepts an email with '@' and a non-empty password, else throws ApiException.
		/// </summary>
		public void Login(string email, SecureString password)
		{
			if (email == null || !email.Contains('@'))
				throw new ApiException("Enter a valid email address.");
			if (password == null || password.Length == 0)
				throw new ApiException("Enter your password.");
		}
	}
}

namespace Tallenex.InfiniBim.ClassifierAPI.Exceptions
{
	public class ApiException : Exception
	{
		public ApiException(string message) : base(message)
		{
		}
	}
}

namespace Tallenex.InfiniBim.ClassifierAPI.Dto
{
	public class ClassDto
	{
		public string ConfigGUID { get; set; }
		public List<MetafieldDto> Metafields { get; set; }
	}
}

namespace Tallenex.InfiniBim.ClassifierAPI.DTO
{
	public class MetafieldDto
	{
		public string Guid { get; set; }
		public string Name { get; set; }
		public string Url { get; set; }
		public TableMetafieldType MetafieldType { get; set; }
	}

	public enum TableMetafieldType
	{
		Simple,
		Table
	}
}
