/*
 * Base for named data sets: a settable name, empty by default, plus a debugging helper that
 * subclasses reach through the protected field; subclasses supply Clone and Copy.
 */
namespace Obmenix.Mems.Libraries.Data { public abstract class DataSetBase {
         protected DebuggingSupporter   _debuggingSupporter;
         private  string _dataSetName = string.Empty; protected
         DataSetBase(){} protected DataSetBase( string dataSetName){
         _dataSetName = dataSetName;} public string DataSetName {
         get{return _dataSetName;} set{_dataSetName = value ;}} public
         DebuggingSupporter DebuggingSupporter { get{return
         _debuggingSupporter ; } set{_debuggingSupporter =
 value;}} public abstract DataSetBase Clone(); public abstract
 DataSetBase Copy();}}
