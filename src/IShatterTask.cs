/*
 * Shatter work item exposing a single parameterless Run method.
 */
using UnityEngine;
public interface IShatterTask
{
	void Run();
}
