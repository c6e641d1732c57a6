/*
 * The files call several core types under two names each; every pair below is one type.
 */
global using PathMap = CodeBuilders.ParameterCollection;
global using IProcedureContext = CodeBuilders.ResultBuilder;
global using ApiResponse = CodeBuilders.ResultItem;
global using TextBuffer = CodeBuilders.TextBuilder;
global using ConnectorUtils = CodeBuilders.StringUtil;
global using StringHelper = CodeBuilders.StringUtil;
