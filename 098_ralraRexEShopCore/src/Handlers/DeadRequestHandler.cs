/*
 * Answers reserve requests that are past their expiry with an empty reserve response.
 * HandleMessage returns false for a request that has not yet expired. For an expired one it logs a
 * warning with the request's lifetime, then builds a response that keeps the request's IdRequest
 * and ReserveLevel but has no items. It addresses that response back to the request from this node
 * and pushes it onto the response queue.
 */
using System;
using System.Collections.Generic;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Core.Models.Reserve;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;
using NLog;

namespace ralraRex.EShop.Core.Handlers
    {
    public class DeadRequestHandler : ISubscriber<ReserveRequestMessage>
        {
        private readonly INodeConfiguration _configuration;
        private readonly IQueue<ReserveResponseMessage> _responseQueue;

        public DeadRequestHandler(INodeConfiguration configuration, IQueue<ReserveResponseMessage> responseQueue)
            {
            if (configuration == null)
                throw new ArgumentNullException("configuration");

            if (responseQueue == null)
                throw new ArgumentNullException("responseQueue");


            _configuration = configuration;
            _responseQueue = responseQueue;
            }

        public object Id { get; set; }

        public bool HandleMessage(ReserveRequestMessage message)
            {
            if (message == null)
                throw new ArgumentNullException("message");

            // A request whose ExpiresUtc equals the current time still counts as live; only
            // strictly later times reach the response path.
            if (DateTime.UtcNow <= message.ExpiresUtc)
                return false;                                                                   //=>

            Logger.Warn(@"На сообщение {0} не был получен ответ в течении таймаута {1}", message, message.ExpiresUtc - message.CreatedUtc);

            var response = new ReserveResponse(message.Request.IdRequest, new List<ReserveResponseItem>(), message.Request.ReserveLevel);
            // The response expires at now plus the node's UnlimitedTimeOut, not at a time taken
            // from the request.
            var m = ReserveResponseMessage.Direct(message, response, _configuration.IdNode, DateTime.UtcNow + _configuration.UnlimitedTimeOut);

            _responseQueue.Push(m);

            return true;                                                                        //=>
            }

        /// <summary>
        /// Fixed at Int32.MaxValue and read-only, unlike the settable Priority of the other
        /// handlers here.
        /// </summary>
        public int Priority
            {
            get { return Int32.MaxValue; }
            }

        public override string ToString()
            {
            return string.Format("{0} ({1}, Priority {2})", GetType().Name, Id, Priority);
            }

        private static readonly ILogger Logger = LogManager.GetLogger(typeof(DeadRequestHandler).ExplainName());
        }
    }
