using UnityEngine;

/*
Following type is use to allow to determine the expected type value of given key
*/
public enum PlistValueType
{
    /// <summary>
    /// Values count from 0 in declaration order; the vaule spellings are the member names as
    /// written.
    /// </summary>
    dict_value,         //NSDictionary
    array_vaule,        //NSArray
    number_value,       //NSNumber
    boolean_vaule,      //NSNumber (boolean)
    string_vaule,       //NSString
    date_value,         //NSDate
    data_value          //NSData
}
