/*
 * Extension methods reporting 1-based array bounds: FirstIndex returns 1 and LastIndex returns
 * Length.
 */
using System;
public static class ArrayHelper
{

  public static int FirstIndex(this Array aArray)
  {  
    return 1;
  }

  public static int LastIndex(this Array aArray)
  {
    return aArray.Length;
  }

}
