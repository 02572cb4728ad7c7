/*
 * Marker attributes for value-object code generation. They mark classes to generate, members to
 * skip or to treat as asset names, and members mapped to a server key path.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public sealed class ValueObjectGenerationAttribute : Attribute
{

}

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class ValueObjectSkipAttribute : Attribute
{

}

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class ValueObjectAssetNameFieldAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class ValueObjectFieldAttribute : Attribute
{
	/// <summary>
	/// Holds the key segments in order, e.g. ("fightData", "started") in FightResult.
	/// </summary>
	public string[] path;

	public ValueObjectFieldAttribute(params string[] path)
	{
		this.path = path;
	}
}
