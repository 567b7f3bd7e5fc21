/*
 * Maps serialized type names to types during deserialization: the settings version type binds
 * directly, and other names resolve from their type and assembly names combined.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace Common
{
	public class CSerializationLegacyVersionBinder : System.Runtime.Serialization.SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type typeToDeserialize = null;

			switch (typeName)
			{
				case "Common.CSettingsVersion":
					typeToDeserialize = typeof(CSettingsVersion);
					break;
			}
			
			if(typeToDeserialize == null)
				typeToDeserialize = System.Type.GetType(
					String.Format("{0}, {1}", typeName, assemblyName));
			
			return typeToDeserialize;
		}
	}
}
