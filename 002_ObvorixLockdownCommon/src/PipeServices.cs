using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace Obvorix.Lockdown.Common
{

    // Convenience methods for serializing objects for transport over the named pipes transport layer
    internal class PipeServices
    {
        static string[] REQUESTSTATUS_SEPARATOR = { ";;;" };

        private const string SERVER_PIPE_NAME = @"\\.\pipe\ObvorixExamServicePipe";

        private const int BUFFER_SIZE = 4096; 

        public static string PipeName
        {
            get { return SERVER_PIPE_NAME; }
        }
        public static int BufferMax
        {
            get { return BUFFER_SIZE; }
        }

        /// <summary>Service side serialization format for responses</summary>
        public enum SerializationFormat
        {
            // For backwards compatibility, use the simple ";;;" separated
            // format of the status type and the status message.
            Simple,

            // This will binary serialize the whole response.
            Reflection,
            Binary = Reflection
        }

        //This class is not meant to be instantiable
        private PipeServices()
        {
        }

        /// <summary>
        /// Deserializes an object from the specified stream.
        /// </summary>
        /// <param name="stream">The stream to deserialize an object from.</param>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        /// An error has occurred during deserialization, such as when the assembly 
        /// containing the type of the object being deserialized is not available.
        /// </exception>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission.
        /// </exception>
        /// <returns><see cref="object"/></returns>
        private static object DeserializeObject(Stream stream)
        {
            BinaryFormatter formatter = new BinaryFormatter { Binder = new PipeTypesBinder() };
            return formatter.Deserialize(stream);
        }

        /// <summary>
        /// Binds only the types that requests and responses carry over the pipe: this assembly's
        /// own, enums, strings, primitives and their arrays, and the lists they hold. Any other type
        /// fails the read.
        /// </summary>
        private sealed class PipeTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                Type element = type != null && type.IsArray ? type.GetElementType() : type;
                if (element != null && (element.Assembly == typeof(PipeServices).Assembly || element.IsEnum || element.IsPrimitive
                    || element == typeof(string) || element == typeof(List<string>) || element == typeof(List<RegistryActionItem>)))
                {
                    return type;
                }
                throw new SerializationException("Type not accepted over the pipe: " + typeName);
            }
        }

        /// <summary>
        /// Serializes an object to the specified stream.
        /// </summary>
        /// <param name="stream">The stream to serialize an object to.</param>
        /// <param name="serializeObject">The object to serialize.</param>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        /// An error has occurred during serialization.
        /// </exception>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission.
        /// </exception>
        private static void SerializeObject(Stream stream, object serializeObject)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, serializeObject);
        }
        public static void ClientSendRequest(Stream stream, ServiceRequest status)
        {
            try
            {
                SerializeObject(stream, status);
            }
            catch (Exception e)
            {
                throw new ExamException(new RequestStatus(RequestStatusType.ClientSerializationFailure), e);
            }
        }
        public static ServiceResponse ClientGetResponse(Stream stream, SerializationFormat responseType)
        {
            ServiceResponse status = null;
            if (responseType == SerializationFormat.Simple)
            {
                // Step 1: First, get simple serialized obj
                string obj = (String)DeserializeObject(stream);
                try
                {
                    // Step 2: Then, split into fields.
                    string[] responses = obj.Split(REQUESTSTATUS_SEPARATOR, StringSplitOptions.None);
                    if (responses.Length == 2)
                    {
                        status = new ServiceResponse(
                            new RequestStatus((RequestStatusType)Convert.ToInt32(responses[0]))
                                 {
                                     Message = responses[1]
                                 }
                            );
                    }
                }
                catch (Exception e)
                {
                    throw new ExamException(new RequestStatus(RequestStatusType.ClientDeserializationFailure), e);
                }
            }
            else
            {
                // Get the binary serialized obj (1 step)
                status = (ServiceResponse) DeserializeObject(stream);
            }
            if (status == null)
            {
                throw new ExamException(new RequestStatus(RequestStatusType.ClientDeserializationFailure));
            }
            return status;
        }
        public static ServiceRequest ServiceGetRequest(Stream stream)
        {
            ServiceRequest request = (ServiceRequest) DeserializeObject(stream);
            if (request == null)
            {
                throw new ExamException(new RequestStatus(RequestStatusType.ServiceDeserializationFailure));
            }
            return request;
        }

        public static void ServiceSendResponse(Stream stream, ServiceResponse response, SerializationFormat responseFormat)
        {
            try
            {
                if (responseFormat == SerializationFormat.Simple) 
                {
                    StringBuilder s = new StringBuilder();
                    s.Append((int) response.Status.RequestType);
                    s.Append(REQUESTSTATUS_SEPARATOR[0]);
                    s.Append(response.Status.Message);  
                    SerializeObject(stream, s.ToString());
                }
                else 
                {
                    SerializeObject(stream, response);
                }
            }
            catch (Exception e)
            {
                throw new ExamException(new RequestStatus(RequestStatusType.ServiceSerializationFailure), e);
            }
        }
    }
}
