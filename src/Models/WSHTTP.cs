/*
 * Sends authenticated HTTP GET requests and reports the outcome through an AsyncResult callback.
 * Each request method first checks that the target URI is absolute and has the same scheme, host
 * and port as the authenticator's host. It then creates the request through the authenticator and
 * waits for the response asynchronously. The body is either read into a string or copied into a
 * caller's stream. Web failures pass through FilterWebException, which wraps HTTP responses so the
 * reason phrase and typed response are available, and asynchronous completions reach the callback
 * through the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Net;
using NationalInstruments.Security.Authentication.Client;
using System.Windows;
using System.IO;

namespace SYSlog.Models
{
    public static class WSHTTP
    {
        /// <summary>
        /// A WebException carrying the value of the server's Reason-Phrase header, which is null
        /// when that header was absent.
        /// </summary>
        public class HTTPWebServiceException : WebException
        {
            private String _ReasonPhrase;
            public HTTPWebServiceException(
                String message,
                Exception innerException,
                WebExceptionStatus status,
                HttpWebResponse response,
                String reasonPhrase)
                : base(message, innerException, status, response)
            {
                _ReasonPhrase = reasonPhrase;
            }

            public HTTPWebServiceException(
                String message,
                Exception innerException,
                WebExceptionStatus status,
                HttpWebResponse response) : this(message, innerException, status, response, null)
            {
            }
            public String ReasonPhrase { get { return _ReasonPhrase; } }
            /// <summary>
            /// Casts the base Response; FilterWebException builds this type only from an
            /// HttpWebResponse, so the cast holds for instances created there.
            /// </summary>
            public HttpWebResponse HTTPResponse { get { return (HttpWebResponse)Response; } }
        }
        /// <summary>
        /// Adds no members; it lets catch blocks and ErrorDisplay tell this failure apart from a
        /// plain HTTPWebServiceException.
        /// </summary>
        public class HTTPWebServiceDigitalSignatureException : HTTPWebServiceException
        {
            public HTTPWebServiceDigitalSignatureException(
                String message,
                Exception innerException,
                WebExceptionStatus status,
                HttpWebResponse response,
                String reasonPhrase)
                : base(message, innerException, status, response, reasonPhrase)
            {
            }
        }
        public static void GETRequest(
            NIAuthenticator niAuth,
            Uri absoluteUri,
            AsyncResultCallback<String> callback,
            object state)
        {
            // The result starts with no value and carries the caller's state object back through
            // the callback.
            var ar = new AsyncResult<String>(null, state);
            try
            {
                if (!absoluteUri.IsAbsoluteUri)
                    throw new Exception("URI must be absolute.");
                if (niAuth.Host.Scheme != absoluteUri.Scheme ||
                    niAuth.Host.Host != absoluteUri.Host ||
                    niAuth.Host.Port != absoluteUri.Port)
                    throw new Exception("Scheme, host and port must match between ni auth URI and absolute URI.");
                var req = (NIAuthHttpWebRequest)niAuth.CreateWebRequest(absoluteUri);
                // The lambda runs when the response arrives; the finally block posts the callback
                // whichever branch completed, so success and error both reach the caller.
                req.BeginGetResponse(respAr =>
                    {
                        try
                        {
                            var resp = req.EndGetResponse(respAr);
                            using (var rs = resp.GetResponseStream())
                            {
                                // Reads the entire body into memory as one string before the
                                // result is completed.
                                var sr = new StreamReader(rs);
                                ar.SetSuccess(sr.ReadToEnd());
                            }
                        }
                        catch (WebException e)
                        {
                            ar.SetError(FilterWebException(e));
                        }
                        catch (Exception e)
                        {
                            ar.SetError(e);
                        }
                        finally
                        {
                        
                            // Posting to the dispatcher lets the callback touch UI-bound state
                            // without marshaling the call itself.
                            Deployment.Current.Dispatcher.BeginInvoke(()=>
                                {
                                    callback(ar);
                                });
                        }
                    }, null
                );
            }
            catch (Exception e)
            {
                // Validation or request-creation failures skip the dispatcher, so here the
                // callback runs synchronously before GETRequest returns.
                ar.SetError(e);
                callback(ar);
            }
        }

        /// <summary>
        /// Follows the same flow as GETRequest, but copies the body into ss, which the caller
        /// supplies and which is not closed here.
        /// </summary>
        public static void GETRequestStream(
            NIAuthenticator niAuth,
            Uri absoluteUri,
            AsyncResultCallback callback,
            object state,
            Stream ss)
        {
            var ar = new AsyncResult(state);
            try
            {
                if (!absoluteUri.IsAbsoluteUri)
                    throw new Exception("URI must be absolute.");
                if (niAuth.Host.Scheme != absoluteUri.Scheme ||
                    niAuth.Host.Host != absoluteUri.Host ||
                    niAuth.Host.Port != absoluteUri.Port)
                    throw new Exception("Scheme, host and port must match between ni auth URI and absolute URI.");
                var req = (NIAuthHttpWebRequest)niAuth.CreateWebRequest(absoluteUri);
                req.BeginGetResponse(respAr =>
                {
                    try
                    {
                        var resp = req.EndGetResponse(respAr);
                        using (var rs = resp.GetResponseStream())
                        {
                            // Writes from ss's current position onward; success is set only after
                            // the whole body has been copied.
                            rs.CopyTo(ss);
                            ar.SetSuccess();
                        }
                    }
                    catch (WebException e)
                    {
                        ar.SetError(FilterWebException(e));
                    }
                    catch (Exception e)
                    {
                        ar.SetError(e);
                    }
                    finally
                    {

                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            callback(ar);
                        });
                    }
                }, null
                );
            }
            catch (Exception e)
            {
                ar.SetError(e);
                callback(ar);
            }
        }
        /// <summary>
        /// Returns the original exception when there is no HttpWebResponse or when reading the
        /// headers throws, so callers always get a WebException back.
        /// </summary>
        private static WebException FilterWebException(WebException e)
        {
            var ret = e;
            try
            {
                if (e.Response is HttpWebResponse)
                {

                    var er = (HttpWebResponse)e.Response;
                    // A missing header yields null, which selects the constructor without a reason
                    // phrase.
                    string reasonPhrase = er.Headers["Reason-Phrase"];
                    if (reasonPhrase != null)
                    {
                        ret = new HTTPWebServiceException(e.Message, e.InnerException, e.Status, er, reasonPhrase);
                    }
                    else
                        ret = new HTTPWebServiceException(e.Message, e.InnerException, e.Status, er);
                }
            }
            catch (Exception)
            {
                ret = e;
            }
            return ret;
        }
    }
}
