using System;
using com.lanritro.foundation.configuration;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI{

	/// <summary>
	/// This class represents a configuration point that you are able to modify
	/// </summary>
	public class nConfigEntry : Observable{
			private fConfigObject myParent;
			private String myName;
			private String myValue;
			private String myDesc;
			private String myWarning;
			private bool _isReadOnly;
			/// <summary>
			/// Sentinel type used when the parent cannot report a type. Because it matches no case,
			/// the value is stored without any type or range check.
			/// </summary>
			public const int UNKNONW = -100;
			public const int STRING = 0;
			public const int INT = 1;
			public const int LONG = 2;
			public const int BOOLEAN = 3;

			internal nConfigEntry(fConfigObject co, String key)
			{
			myParent = co;
			myName = key;
			myValue = myParent.getValue(key);
			myDesc = myParent.getDescription(key);
			myWarning = myParent.getWarning(key);
			_isReadOnly = co.isReadOnly();
			}

			/// <summary>
			/// This method will provide access to the configuration object that this entry belongs to
			/// </summary>
			/// <returns> The configuration object that this entry belongs to </returns>
			public virtual fConfigObject getParent()
			{
				return myParent;
			}

			/// <summary>
			/// This method will provide access to the name of this configuration entry
			/// </summary>
			/// <returns> the name of this configuration point </returns>
			public virtual String Name
			{
				get
				{
					return myName;
				}
			}

			/// <returns> the type of this configuration entry. Type STRING, INT, LONG and BOOLEAN can be matched with the constants returned from this method </returns>
			public virtual int getType()
			{
				// getType yields -1 when the lookup fails. That is different from UNKNONW (-100),
				// which the setter uses for the same situation.
				try
				{
					return myParent.getType(myName);
				}
				catch (Exception)
				{
				}
				return (-1);
			}

			/// <summary>
			/// This method will notify you if the entry is advanced and should not be altered
			/// </summary>
			/// <returns> true if this entry is an advanced entry and should not be altered </returns>
			public virtual bool isAdvanced()
			{
				return myParent.isAdvanced(myName);
			}

			/// <summary>
			/// This method will tell you what the miniumum value for this configuration point can be for numerical values
			/// </summary>
			/// <returns> the minimum value this numerical configuration item can have </returns>
			public virtual long getMin()
			{
				try
				{
					return (myParent.getMin(myName));
				}
				catch (Exception)
				{
				}
				return (-1);
			}

			/// <summary>
			/// This method will tell you what the maximium value for this configuration point can be for numerical values
			/// </summary>
			/// <returns> the maximum value this numerical configuration item can have </returns>
			public virtual long getMax()
			{
				try
				{
					return (myParent.getMax(myName));
				}
				catch (Exception)
				{
				}
				return (-1);
			}

			/// <summary>
			/// This method will return the value this configuration point has it can be changed using the setValue method
			/// </summary>
			/// <returns> the value of this configuration entry </returns>
			public virtual String Value
			{
				get
				{
					return myValue;
				}
				set
				{
					if(_isReadOnly)
					{
						throw new nConfigurationException("Cannot modify the value for " + myName + ". Config entry is read only");
					}
					if (value == null)
					{
						throw new nAdminIllegalArgumentException("new value cannot be null for " + myName);
					}
					
					// Metadata lookup failures are only logged, leaving type UNKNONW and no
					// bounds, so validation is skipped and the value is still accepted.
					int type = UNKNONW;
					long min = fConfigObject.fConfig_NO_MIN;
					long max = fConfigObject.fConfig_NO_MAX;
	
					try
					{
						type = myParent.getType(myName);
						min = myParent.getMin(myName);
						max = myParent.getMax(myName);
						myParent.isAdvanced(myName);
					}
					catch (Exception e)
					{
						fLogger.log.report(fLog.WARN, e);
					}
	
	
					switch (type)
					{
						case INT:
							try
							{
								// Convert.ToInt32 rejects text that is not numeric or does not fit
								// in an int, for example "3000000000", and that is reported as an
								// invalid type. Range errors from checkRange are rethrown
								// unchanged.
								int aValue = Convert.ToInt32(value);
								checkRange(aValue, min, max);
							}
							catch (nAdminIllegalArgumentException e)
							{
								throw e;
							}
							catch (Exception)
							{
								throw new nAdminIllegalArgumentException("Invalid type [" + value + "] must be an integer value for " + myName);
							}
							break;
						case LONG:
							try
							{
								long lValue = Convert.ToInt64(value);
								checkRange(lValue, min, max);
							}
							catch (nAdminIllegalArgumentException e)
							{
								throw e;
							}
							catch (Exception)
							{
								throw new nAdminIllegalArgumentException("Invalid type [" + value + "] must be a long value for " + myName);
							}
							break;
						case BOOLEAN:
							// The comparison ignores case, so "TRUE" and "False" are accepted and
							// stored exactly as typed.
							if (!("true".Equals(value.ToLower())) && !("false".Equals(value.ToLower())))
							{
								throw new nAdminIllegalArgumentException("Invalid type [" + value + "] must be either true or false for " + myName);
							}
							break;
	
					}
					// The parent takes the value first; a value it refuses is not kept here.
					try
					{
						myParent.changeKeyValuePair(myName, value, false);
					}
					catch (Exception e)
					{
						throw new nConfigurationException("Cannot set the value for " + myName + ": " + e.Message);
					}
					myValue = value;
					setChanged();
					try
					{
						notifyObservers(value);
					}
					catch (Exception e)
					{
						fLogger.log.report(fLog.WARN, e);
					}
				}
			}

			/// <summary>
			/// This method will provide a full description for this configuration entry
			/// </summary>
			/// <returns> the description of this configuration entry </returns>
			public virtual String Description
			{
				get
				{
					return myDesc;
				}
			}


			/// <summary>
			/// This method will return any warning on this configuration entry
			/// </summary>
			/// <returns> the warning note for this configuration entry </returns>
			public virtual String getWarning()
			{
				return (myWarning);
			}

			public virtual bool isReadOnly()
			{
				return(_isReadOnly);
			}


		    /// <summary>
		    /// Each bound is checked only when it differs from its NO_MIN or NO_MAX sentinel. Both
		    /// bounds are inclusive. For example, with min 1 and max 10, the value 10 passes and 11
		    /// throws. It returns "OK" or throws and never returns anything else.
		    /// </summary>
		    private String checkRange(long val, long min, long max)
		    {
				if (min != fConfigObject.fConfig_NO_MIN)
				{
						if (max != fConfigObject.fConfig_NO_MAX)
						{
								if (val < min || val > max)
								{
										throw new nAdminIllegalArgumentException(myName + " value supplied [" + val + "] not in the range of " + min + " to " + max);
								}
						}
						else if (val < min)
						{
								throw new nAdminIllegalArgumentException(myName + " value supplied [" + val + "] must be >= " + min);
						}
				}
				else if (max != fConfigObject.fConfig_NO_MAX )
				{
						if (val > max)
						{
								throw new nAdminIllegalArgumentException(myName + " value supplied [" + val + "] must < " + max);
						}
				}

				return ("OK");
		    }

			/// <summary>
			/// Runs the same checks as the Value setter without storing or notifying, so it can
			/// validate input ahead of time. A null value throws NullReferenceException only for
			/// BOOLEAN.
			/// </summary>
			public virtual void validateNewValue(String value)
			{
				int type = UNKNONW;
				long min = fConfigObject.fConfig_NO_MIN;
				long max = fConfigObject.fConfig_NO_MAX;

				try
				{
					type = myParent.getType(myName);
					min = myParent.getMin(myName);
					max = myParent.getMax(myName);
					myParent.isAdvanced(myName);
				}
				catch (Exception e)
				{
					fLogger.log.report(fLog.WARN, e);
				}

				switch (type)
				{
					case INT:
						try
						{
							int aValue = Convert.ToInt32(value);
							checkRange(aValue, min, max);
						}
						catch (nAdminIllegalArgumentException e)
						{
							throw e;
						}
						catch (Exception)
						{
							throw new nAdminIllegalArgumentException("Invalid type [" + value + "] must be an integer value for " + myName);
						}
						break;
					case LONG:
						try
						{
							long lValue = Convert.ToInt64(value);
							checkRange(lValue, min, max);
						}
						catch (nAdminIllegalArgumentException e)
						{
							throw e;
						}
						catch (Exception)
						{
							throw new nAdminIllegalArgumentException("Invalid type [" + value + "] must be a long value for " + myName);
						}
						break;
					case BOOLEAN:
						if (!("true".Equals(value.ToLower())) && !("false".Equals(value.ToLower())))
						{
							throw new nAdminIllegalArgumentException("Invalid type [" + value + "] must be either true or false for " + myName);
						}
						break;
				}
			}


			/// <summary>
			/// Always returns false
			/// </summary>
			/// <param name="aLong"> a description of the parameter </param>
			/// <returns> false </returns>
			public virtual bool lessThan(long aLong)
			{
					return (false);
			}

			/// <summary>
			/// Always returns false
			/// </summary>
			/// <param name="aLong"> a description of the parameter </param>
			/// <returns> false </returns>
			public new bool Equals(long aLong)
			{
				return (false);
			}

			/// <summary>
			/// Return true if this entry name is less than the supplied name or entry name
			/// </summary>
			/// <param name="item"> Object </param>
			/// <returns> a boolean </returns>
			public virtual bool lessThan(object item)
			{
					return (compare(item) < 0);
			}

			/// <summary>
			/// Indicates if this entry name equals the supplied name or entry name
			/// </summary>
			/// <param name="item"> Object </param>
			/// <returns> a boolean </returns>
			public override bool Equals(object item)
			{
					return (compare(item) == 0);
			}

			internal virtual void update(fConfigObject co)
			{
				try
				{
					String val = co.getValue(myName);
					// Any exception, including a null value, is swallowed.
					if(!myValue.Equals(val))
					{
						myValue = co.getValue(myName);
						// the group's config object follows, so a later commit sends the realm's value
						myParent.changeKeyValuePair(myName, myValue, false);
						setChanged();
						try
						{
							notifyObservers(val);
						}
						catch (Exception e)
						{
							fLogger.log.report(fLog.WARN, e);
						}
					}
				}
				catch (Exception)
				{
				}
			}

			/// <summary>
			/// Name ordering for sorted containers. Unrelated types compare as -1.
			/// </summary>
			private int compare(Object item)
			{
					if (item is String)
					{
							return myName.CompareTo((String)item);
					}
					else if (item is nConfigEntry)
					{
							return myName.CompareTo(((nConfigEntry) item).myName);
					}
					return -1;
			}
	}
}
