/*
 * Models analytics events configured in the Inspector: each DDNAEvent holds a serialized list of
 * DDNAParameter entries, and each parameter keeps its value in whichever of four typed fields its
 * paramtype selects. Callers change values by name through DDNAEvent.UpdateEventParam, which hands
 * them to DDNAParameter.UpdateValue for a type check. DDNAEvent.RecordEvent then gathers each
 * parameter's name and current value into a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DDNAParameter{

	[SerializeField]
	string paramName;

	[SerializeField]
	DDNAParamType paramtype;

	[SerializeField]
	string stringStorage;

	[SerializeField]
	bool boolStorage;

	[SerializeField]
	int intStorage;

	[SerializeField]
	float floatStorage;

	[SerializeField]
	int eventReferenceID;

	public DDNAParameter(int eventReferenceID)
	{

		this.eventReferenceID = eventReferenceID;
		
	}

	public string ParameName
	{
		
		get{ return paramName;}
	}
	public object Value
	{
		
		get{return paramValue;}
		
	}
	/// <summary>
	/// Reads and writes the one storage field chosen by paramtype, boxing on read; a null write
	/// stores that type's default, so a STRING parameter becomes string.Empty and an INT parameter
	/// 0.
	/// </summary>
	object paramValue
	{
		
		get{
			
			object retVal = null;
			
			switch(paramtype)
			{
			case DDNAParamType.STRING:
				retVal = (object)stringStorage;
				break;
				
			case DDNAParamType.BOOL:
				retVal = (object)boolStorage;
				break;
				
			case DDNAParamType.INT:
				retVal = (object)intStorage;
				break;
				
			case DDNAParamType.FLOAT:
				retVal = (object)floatStorage;
				break;
			}
			return retVal;
		}
		
		set{
			
			switch(paramtype)
			{
			case DDNAParamType.STRING:
				stringStorage = value != null? (string) value: string.Empty;
				break;
				
			case DDNAParamType.BOOL:
				boolStorage = value != null? (bool) value: false;
				break;
				
			case DDNAParamType.INT:
				intStorage = value != null? (int) value: 0;
				break;
				
			case DDNAParamType.FLOAT:
				floatStorage = value != null? (float) value: 0.00f;
				break;
			}
		}
	}

	public void UpdateValue(object val)
	{
		// The check compares exact runtime types with no conversion, so passing the int 5 to a
		// FLOAT parameter logs "val is not float" and leaves floatStorage unchanged.
		if(paramtype == DDNAParamType.STRING && val.GetType() != typeof(string))
		{
			Debug.LogError("val is not a string");
			return;
		}
		else if(paramtype == DDNAParamType.BOOL && val.GetType() != typeof(bool))
		{
			Debug.LogError("val is not boolean");
			return;
		}
		else if(paramtype == DDNAParamType.INT && val.GetType() != typeof(int))
		{
			Debug.LogError("val is not an integer");
			return;
		}
		else if(paramtype == DDNAParamType.FLOAT && val.GetType() != typeof(float))
		{
			Debug.LogError("val is not float");
			return;
		}
		else
		{
			paramValue = val;
		}
	}

}
[System.Serializable]
public class DDNAEvent{

	[SerializeField]string eventName;
	[SerializeField]public int id;

	[SerializeField]
	public List<DDNAParameter> parameters = new List<DDNAParameter>();

	public DDNAEvent(int id)
	{

		this.id = id;

	}


	public string EventName
	{
		
		get {return eventName;}
	}

	public void UpdateEventParam(string paramName, object val)
	{
		
		if(parameters == null)
			return;
		
		if(parameters.Count < 0)
			return;
		
		
		// Find returns the first parameter with a matching name, so if two share a name only the
		// first is ever updated.
		DDNAParameter param = parameters.Find(obj => obj.ParameName == paramName);
		
		if(param != null)
		{
			param.UpdateValue(val);
		}
		else
		{
			Debug.LogError("param does not exist");
		}
		
	}
	public void RecordEvent()
	{
		Dictionary<string,object> parameters = new Dictionary<string, object>();
		if(this.parameters != null)
		{
			if(this.parameters.Count > 0)
			{
				for (int i =0; i<this.parameters.Count;i++)
				{
					// Dictionary.Add throws on a repeated key, so parameter names must be unique
					// within an event.
					parameters.Add(this.parameters[i].ParameName, this.parameters[i].Value);
				}
			}
		}
	}
}
