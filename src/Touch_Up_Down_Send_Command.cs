/*
 * Forwards three touch events (began, end and same-object) to every GameObject in SendTo through
 * Unity's SendMessage, and each event has its own group of inspector fields. Each public virtual
 * handler does nothing unless its Enable flag is set. It then picks exactly one payload by
 * checking its Send flags in a fixed order, and calls the named method on each target with that
 * value, or with no argument when no Send flag is set. The three handlers share the SendtoArray
 * loop index and reset it to zero before each broadcast.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Touch_Up_Down_Send_Command : MonoBehaviour
{
	
	public GameObject[] SendTo;
	/// <summary>
	/// Loop cursor shared by all three handlers; each loop resets it to 0 first, so its value
	/// between calls carries no meaning.
	/// </summary>
	private int SendtoArray;

	//Functions 
	public String Touch_Start_FunctionName;
	public String Touch_Start_StringMessage;
	public int Touch_Start_Integer;
	public float Touch_Start_Float;
	/// <summary>
	/// Master switch for TouchBegan; when false the handler sends nothing and logs nothing.
	/// </summary>
	public Boolean Enable_Touch_Begin;
	/// <summary>
	/// Payload selectors: if more than one is set, the first one checked in TouchBegan wins, string
	/// before integer before float.
	/// </summary>
	public Boolean Send_Touch_Start_String;
	public Boolean Send_Touch_Start_Integer;
	public Boolean Send_Touch_Start_Float;
	public Boolean Touch_Began_Object;
    
	public String Touch_End_FunctionName;
	public String Touch_End_StringMessage;
	public int Touch_End_Integer;
	public float Touch_End_Float;
	public Boolean Enable_Touch_End;
	public Boolean Send_Touch_End_String;
	public Boolean Send_Touch_End_Integer;
	public Boolean Send_Touch_End_Float;

	public String Touch_Same_FunctionName;
	public String Touch_Same_StringMessage;
	public int Touch_Same_Integer;
	public float Touch_Same_Float;
	public Vector2 Touch_Same_Vector2;
	public Boolean Touch_Same_Boolean;
	public Boolean Enable_Touch_Same;
	public Boolean Send_Touch_Same_String;
	public Boolean Send_Touch_Same_Integer;
	public Boolean Send_Touch_Same_Float;
	public Boolean Send_Touch_Same_Vector2;
	public Boolean Send_Touch_Same_Boolean;
	
	public virtual void TouchBegan()
	{
		if (Enable_Touch_Begin) {
			print("TouchBegan");

			// Only one payload goes out per touch; for example, with both Send_Touch_Start_String
			// and Send_Touch_Start_Float true, targets receive only the string.
			if (Send_Touch_Start_String) {
				print("Touch_Start_StringMessage != null");
				SendtoArray = 0;
				// Targets are messaged in array order, and an empty SendTo sends nothing; unlike
				// the other branches, the message log below prints once after the loop rather than
				// once per target.
				while (SendtoArray < SendTo.Length) {
					SendTo[SendtoArray].SendMessage(Touch_Start_FunctionName, Touch_Start_StringMessage);
					SendtoArray ++;
				}
				print("message = " + Touch_Start_StringMessage);
			}
			else if(Send_Touch_Start_Integer){
				print("Touch_Start_Integer >= 0");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_Start_FunctionName, Touch_Start_Integer);
					print("int = " + Touch_Start_Integer);
					SendtoArray ++;
				}
			}
			else if(Send_Touch_Start_Float){
				print("Touch_Start_Float >= 0");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_Start_FunctionName, Touch_Start_Float);
					print("Float = " + Touch_Start_Float);
					SendtoArray ++;
				}
			}
			else if(!Send_Touch_Start_String && !Send_Touch_Start_Integer && !Send_Touch_Start_Float)
			{
				print("only function");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_Start_FunctionName);
					SendtoArray ++;
				}
			}


		   	
		}  
	}
	
	public virtual void TouchEnd()
	{
		if (Enable_Touch_End) {
			print("TouchEnd");
			
			// Same priority as TouchBegan: string, then integer, then float, then a bare call.
			if (Send_Touch_End_String) {
				print("Touch_End_StringMessage != null");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_End_FunctionName, Touch_End_StringMessage);
					print("message = " + Touch_End_StringMessage);
					SendtoArray ++;
				}
			}
			else if(Send_Touch_End_Integer){
				print("Touch_End_Integer >= 0");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_End_FunctionName, Touch_End_Integer);
					print("int = " + Touch_End_Integer);
					SendtoArray ++;
				}
			}
			else if(Send_Touch_End_Float){
				print("Touch_End_Float >= 0");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_End_FunctionName, Touch_End_Float);
					print("Float = " + Touch_End_Float);
					SendtoArray ++;
				}
			}
			else if(!Send_Touch_End_String && !Send_Touch_End_Integer && !Send_Touch_End_Float)
			{
				print("only function");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_End_FunctionName);
					SendtoArray ++;
				}
			}
			
			
			
		}  
	}
	
	public virtual void TouchSameObject()
	{
		if (Enable_Touch_Same) {
			print("TouchSameObject");
			
			// Five payload types here, checked in the order string, integer, float, Vector2,
			// Boolean; the first true flag decides the argument.
			if (Send_Touch_Same_String) {
				print("Touch_Same_StringMessage != null");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_Same_FunctionName, Touch_Same_StringMessage);
					print("message = " + Touch_Same_StringMessage);
					SendtoArray ++;
				}
			}
			else if(Send_Touch_Same_Integer){
				print("Touch_Same_Integer >= 0");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_Same_FunctionName, Touch_Same_Integer);
					print("int = " + Touch_Same_Integer);
					SendtoArray ++;
				}
			}
			else if(Send_Touch_Same_Float){
				print("Touch_Same_Float >= 0");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_Same_FunctionName, Touch_Same_Float);
					print("Float = " + Touch_Same_Float);
					SendtoArray ++;
				}
			}
			else if(Send_Touch_Same_Vector2){
				print("Send_Touch_Same_Vector2");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_Same_FunctionName, Touch_Same_Vector2);
					print("Vector2 = " + Touch_Same_Vector2);
					SendtoArray ++;
				}
			}
			else if(Send_Touch_Same_Boolean){
				print("Send_Touch_Same_Boolean");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_Same_FunctionName, Touch_Same_Boolean);
					print("Vector2 = " + Touch_Same_Boolean);
					SendtoArray ++;
				}
			}
			else if(!Send_Touch_Same_String && !Send_Touch_Same_Integer && !Send_Touch_Same_Float && !Send_Touch_Same_Vector2 && !Send_Touch_Same_Boolean)
			{
				print("only function");
				SendtoArray = 0;
				while(SendtoArray < SendTo.Length)
				{
					SendTo[SendtoArray].SendMessage(Touch_Same_FunctionName);
					SendtoArray ++;
				}
			}
			
			
			
		}  
	}
	
}
