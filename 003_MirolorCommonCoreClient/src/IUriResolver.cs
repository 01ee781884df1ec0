/*
 * Maps a given URI to a resolved URI.
 */
using System;

namespace Mirolor.Common.Core.Client
{
	public interface IUriResolver
	{
	    Uri ResolveUri(Uri toResolve);
	}

}
